/*
 * Logs a user in against the Users table. The typed name goes through NewUser.get_str, and that
 * result with the password goes through NewUser.get_hash, so the stored hash is matched, not the
 * plain password. A matching row greets the user by the stored name and closes the form. No match,
 * or any exception, shows a message and leaves the form open for another try. New User opens
 * NewUser as a modal dialog; Exit closes the form.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
namespace TrackWallet
{
	/// <summary>
	/// The first window: logs a user in, or opens NewUser.
	/// </summary>
	public partial class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox name;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox pass;
		private System.Windows.Forms.Button button_login;
		private System.Windows.Forms.Button new_user;
		private System.Windows.Forms.Button exit;

		private string conString = System.Configuration.ConfigurationSettings.AppSettings["TrackWallet"];

		public Login()
		{
			InitializeComponent();
		}

		private void button_login_Click(object sender, System.EventArgs e)
		{
			OleDbConnection ConnectObj = new OleDbConnection(conString);
			// The ? placeholders bind by position, so the two Parameters.Add calls below must stay
			// in this order: name first, then hash.
			OleDbCommand objcmd = new OleDbCommand("SELECT [UserName] FROM [Users] WHERE [UserName] = ? AND [Password] = ?", ConnectObj);
			try
			{
				objcmd.Parameters.Add("@UserName", OleDbType.Char, 20).Value = NewUser.get_str(this.name.Text);
				objcmd.Parameters.Add("@Password", OleDbType.Char, 20).Value = NewUser.get_hash(NewUser.get_str(this.name.Text), NewUser.get_str(this.pass.Text));
				ConnectObj.Open();
				OleDbDataReader reader = objcmd.ExecuteReader();
				if(reader.Read())
				{
					MessageBox.Show("Welcome, " + reader.GetString(0) + "!");
					Close();
				}
				else
				{
					MessageBox.Show("The user name or password is wrong.");
				}
			}
			catch(Exception)
			{
				// Failures such as a missing database or a failed Open land here too, so they look
				// the same to the user as any other error.
				MessageBox.Show("Error in Operation.Please try later.");
			}
			finally
			{
				objcmd.Dispose();
				ConnectObj.Close();
				ConnectObj.Dispose();
			}
		}

		private void new_user_Click(object sender, System.EventArgs e)
		{
			new NewUser().ShowDialog();
		}

		private void exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
