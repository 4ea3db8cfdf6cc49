/*
 * Registers a new account. The OK handler checks the form and compares the name against existing
 * Users rows. It then stores the name with a PBKDF2 hash of the password and a bank flag, adds
 * sixteen default Category rows and, if a bank was chosen, one BankInfo row. Text fields are
 * rewritten in place, with apostrophes turned into backticks, before any database work, so the
 * stored and hashed values are the rewritten ones. The two radio handlers switch the four bank
 * fields on or off, and Cancel closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
namespace TrackWallet
{
	/// <summary>
	/// Summary description for NewUser.
	/// </summary>
	public partial class NewUser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox name;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox pass;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox repass;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton bnk_ys;
		private System.Windows.Forms.RadioButton bnk_no;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox bnk_name;
		private System.Windows.Forms.TextBox brnch;
		private System.Windows.Forms.TextBox acc_no;
		private System.Windows.Forms.TextBox bal;

		
		/// <summary>
		/// Read from the appSettings entry named TrackWallet when the form instance is created;
		/// every connection in the OK handler uses it.
		/// </summary>
		private string conString = System.Configuration.ConfigurationSettings.AppSettings["TrackWallet"];
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewUser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Replaces every single quote with a backtick, e.g. O'Neil becomes O`Neil; other
		/// characters are untouched, and applying it twice gives the same result.
		/// </summary>
		public static string get_str(string str)
		{
			return str.Replace("'","`");
		}

		/// <summary>
		/// Derives 15 bytes with PBKDF2 at 10000 iterations, salted with the UTF-8 bytes of
		/// TrackWallet followed by the user name, so equal passwords for different users hash
		/// differently. 15 bytes encode to exactly 20 Base64 characters with no padding, which
		/// matches the 20-character Password parameter. Verifying needs the same name text.
		/// </summary>
		public static string get_hash(string user,string str)
		{
			return Convert.ToBase64String(new System.Security.Cryptography.Rfc2898DeriveBytes(str,System.Text.Encoding.UTF8.GetBytes("TrackWallet"+user),10000).GetBytes(15));
		}

		/// <summary>
		/// Each check shows a message and stops at the first failure; database work starts only
		/// after every check passes.
		/// </summary>
		private void button_ok_Click(object sender, System.EventArgs e)
		{
			OleDbConnection ConnectObj = new OleDbConnection(conString);
			string blank="";
			int mon=0;
			// The balance is parsed first, and only when the bank option is on; an empty,
			// non-numeric or out-of-Int32-range balance throws and ends the handler here with the
			// amount message.
			try
			{
				if(bnk_ys.Checked)
					mon=Convert.ToInt32(bal.Text);

			}
			catch(Exception)
			{
				MessageBox.Show("Please insert a valid ammount for account balance");
				return;
			}

			if(this.name.Text==blank)
			{
				MessageBox.Show("Please type the name of the account");
			}
			else if(this.bnk_ys.Checked==false && this.bnk_no.Checked==false)
			{
				MessageBox.Show("Please type any option for the bank account");
			}
			else 
			{
				if(bnk_ys.Checked)
				{
					if(this.bnk_name.Text==blank)
					{
						MessageBox.Show("Please insert the name of the bank.");
						return;
					}
					else if(this.brnch.Text==blank)
					{
						MessageBox.Show("Please insert the branch of the bank.");
						return;
					}
					else if(this.acc_no.Text==blank)
					{
						MessageBox.Show("Please insert the account number.");
						return;
					}
					else if(this.bal.Text==blank)
					{
						MessageBox.Show("Please insert the current balance.");
						return;
					}
				}
				// The rewritten text is written back into the text boxes, so a second press of OK
				// after a failure starts from the already rewritten values.
				this.bnk_name.Text=get_str(this.bnk_name.Text);
				this.brnch.Text=get_str(this.brnch.Text);
				this.acc_no.Text=get_str(this.acc_no.Text);

				this.name.Text=get_str(this.name.Text);
				this.pass.Text=get_str(this.pass.Text);
				this.repass.Text=get_str(this.repass.Text);
				// Reads every user row and compares column 0 with the name, so the name must be
				// the first column of Users; string == is an exact, case-sensitive match, and the
				// loop stops at the first hit.
				string checkString="SELECT * FROM Users";
				OleDbCommand objcmd=new OleDbCommand(checkString,ConnectObj);
				try
				{
					ConnectObj.Open();
					OleDbDataReader reader=objcmd.ExecuteReader();
					int alreadyhas=0;

					while(reader.Read())
					{
						if(this.name.Text==reader.GetString(0))
						{
							alreadyhas=1;
							break;
						}
					}

					// The connection is closed here so the insert block can reopen it on the same
					// object.
					ConnectObj.Close();
					if(alreadyhas==1)
					{
						MessageBox.Show("This name is already taken.Please select a different one.");
					}
					else if(this.pass.Text==this.repass.Text)
					{
						string insertSql="INSERT INTO [Users] ([UserName], [Password],[Bank]) VALUES (?, ?, ?)";
						objcmd=new OleDbCommand(insertSql,ConnectObj);

						try
						{
							ConnectObj.Open();
							objcmd.Parameters.Add("@UserName",OleDbType.Char,20).Value=this.name.Text;
							objcmd.Parameters.Add("@Password",OleDbType.Char,20).Value=get_hash(this.name.Text,this.pass.Text);
							objcmd.Parameters.Add("@Bank",OleDbType.Boolean).Value=bnk_ys.Checked;

							objcmd.ExecuteNonQuery();
							ConnectObj.Close();
							// names and side are parallel arrays: side[i] is the note stored with
							// names[i], so both must keep the same length and order.
							string[] names={
											  "Wages",
											  "Cosmetics and Toiletries",
											  "Donation",
											  "Educational Stuffs",
											  "Meal",
											  "Transportation",
											  "Entertainment",
											  "Gifts",
											  "Telecommunication",
											  "Clothings",
											  "Bills",
											  "Computer Stuffs",
											  "Furniture",
											  "Guest Expense",
											  "Salary",
											  "Medical Expenses"
											};
							string[] side={
											  "Loans,etc",
											  "Lotions,vaseline,hair cut,etc",
											  "Can be given to help a needy person,etc",
											  "Book ,stationaries, exam fees, etc",
											  "Lunch,Dinner,Breakfast,etc",
											  "To office,students house,for hanging out",
											  "Go to cinema hall,parties,etc",
											  "birthday,marrage ceremony,etc",
											  "Charges of telephone,cellphone,etc",
											  "Formal,Casual,Night,etc cloths",
											  "House rent,internet,electricity,gas,etc",
											  "Software and hardware Expenses",
											  "House-hold stuffs",
											  "Entertaining guests",
											  "From office",
											  "Medicine,Dr. fees,etc"
										  };
							
							// CATEORY INSERT		
							for(int index=0;index<names.Length;index++)
							{
								insertSql="INSERT INTO [Category] ([Name], [Type],[User],[Date],[SideNote]) VALUES (?, ?, ?, ?, ?)";
								string typ;
								// Only index 14, Salary, is stored as Income; every other category
								// is Expense. Reordering names changes which one becomes Income.
								if(index==14)
									typ="Income";
								else
									typ="Expense";
								// Stored as text in the current culture's short date format, not
								// as a date value.
								string time=System.DateTime.Now.ToShortDateString();
								objcmd=new OleDbCommand(insertSql,ConnectObj);

								// Each row opens and closes the connection and uses a fresh
								// command. A failure partway leaves the user row and the category
								// rows already inserted in place.
								ConnectObj.Open();
								objcmd.Parameters.Add("@Name",OleDbType.Char,50).Value=names[index];
								objcmd.Parameters.Add("@Type",OleDbType.Char,50).Value=typ;
								objcmd.Parameters.Add("@User",OleDbType.Char,20).Value=this.name.Text;
								objcmd.Parameters.Add("@Date",OleDbType.Char,50).Value=time;
								objcmd.Parameters.Add("@SideNote",OleDbType.Char,100).Value=side[index];

								objcmd.ExecuteNonQuery();
								ConnectObj.Close();
							}

							//BANK INSERT
							if(bnk_ys.Checked)
							{
								insertSql="INSERT INTO [BankInfo] ([User],[Name], [Branch],[AccountNo],[Balance]) VALUES (?, ?, ?, ?, ?)";
								ConnectObj.Open();
								objcmd=new OleDbCommand(insertSql,ConnectObj);
								objcmd.Parameters.Add("@User",OleDbType.Char,50).Value=this.name.Text;
								objcmd.Parameters.Add("@Name",OleDbType.Char,50).Value=this.bnk_name.Text;
								objcmd.Parameters.Add("@Branch",OleDbType.Char,50).Value=this.brnch.Text;
								objcmd.Parameters.Add("@AccountNo",OleDbType.Char,50).Value=this.acc_no.Text;
								// mon holds the balance parsed at the top of the handler.
								objcmd.Parameters.Add("@Balance",OleDbType.Integer).Value=mon;

								objcmd.ExecuteNonQuery();
								ConnectObj.Close();
							}
							
							MessageBox.Show("Account name has been successfully created.Remember the password.");
							Close();
						}
						catch(Exception e2)
						{
							// Shows the full exception text, including the stack trace.
							MessageBox.Show("Error in inserting! " + e2.ToString(),"Error");
						}
						finally
						{
							// The outer finally repeats these calls; Close on a closed connection
							// does nothing, and repeated Dispose calls are allowed.
							objcmd.Dispose();
							ConnectObj.Close();
							ConnectObj.Dispose();
						}
					}
					else
					{
						MessageBox.Show("Passwords didnot match.");
					}

				}
				catch(Exception)
				{
					// Catches failures of the name check; failures inside the insert block are
					// handled by its own catch first.
					MessageBox.Show("Error in Operation.Please try later.");
				}
				finally
				{
					// objcmd refers to whichever command was created last, since it is reassigned
					// for each insert.
					objcmd.Dispose();
					ConnectObj.Close();
					ConnectObj.Dispose();
				}
			}
		}

		private void bnk_no_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning the bank option off greys out the four bank fields. Their text is kept and
			// still rewritten in the OK handler, but it is not stored.
			this.bnk_name.Enabled=false;
			this.bal.Enabled=false;
			this.acc_no.Enabled=false;
			this.brnch.Enabled=false;

		}

		private void bnk_ys_CheckedChanged(object sender, System.EventArgs e)
		{
			// Makes the same four fields editable again.
			this.bnk_name.Enabled=true;
			this.bal.Enabled=true;
			this.acc_no.Enabled=true;
			this.brnch.Enabled=true;
		}
	}
}
