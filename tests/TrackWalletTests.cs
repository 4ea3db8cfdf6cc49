/*
 * xUnit tests that drive the Login and NewUser forms through their private controls and check the
 * SQLite rows they leave behind. The constructor deletes test.db and rebuilds it from schema.sql,
 * so each test starts from empty tables. Field and Fill reach private controls by reflection. Run
 * and Click press a button while a 50 ms WinForms timer records and closes each message box into
 * shown, or hands any other top window to a callback, so modal dialogs never block a test.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace TrackWallet
{
	public class TrackWalletTests
	{
		private const string Created = "Account name has been successfully created.Remember the password.";
		private string conString = System.Configuration.ConfigurationSettings.AppSettings["TrackWallet"];
		private List<string> shown = new List<string>();

		public TrackWalletTests()
		{
			File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db"));
			Query(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
		}

		private string Query(string sql)
		{
			using(OleDbConnection connection = new OleDbConnection(conString))
			{
				connection.Open();
				OleDbDataReader reader = new OleDbCommand(sql, connection).ExecuteReader();
				// Returns only column 0 of the first row, or null when no row comes back; tests
				// join several columns with || to compare them as one string.
				return reader.Read() ? reader.GetString(0) : null;
			}
		}

		private static object Field(object form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Fill(Form form, string bank, params string[] values)
		{
			// Values fill these boxes in order, so a shorter list leaves later boxes untouched; a
			// null bank leaves both radio buttons as they are.
			string[] fields = { "name", "pass", "repass", "bnk_name", "brnch", "acc_no", "bal" };
			for(int index = 0; index < values.Length; index++)
				((TextBox)Field(form, fields[index])).Text = values[index];
			if(bank != null)
				((RadioButton)Field(form, bank)).Checked = true;
		}

		// Runs start; a MessageBox it opens is noted in shown and closed, another window goes to window.
		private void Run(Action start, Action<Form> window = null)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The last open form is taken as the top one; "MessageBoxForm" and msgbox_text are
				// internal names of the WinForms implementation in use, found by reflection.
				Form top = Application.OpenForms[Application.OpenForms.Count - 1];
				if(top.GetType().Name == "MessageBoxForm")
				{
					shown.Add((string)Field(top, "msgbox_text"));
					top.Close();
				}
				else if(window != null)
				{
					// The timer stops before window runs, because window may call Click, whose own
					// Run starts a fresh timer.
					timer.Stop();
					window(top);
				}
			};
			timer.Start();
			start();
			timer.Stop();
		}

		private void Click(Form form, string button, Action<Form> window = null)
		{
			Run(((Button)Field(form, button)).PerformClick, window);
		}

		[Fact]
		public void NewUserCreatesAccountWithBank()
		{
			NewUser form = new NewUser();
			form.Show();
			Fill(form, "bnk_ys", "Ann's", "pw", "pw", "City Bank", "Main", "12-34", "500");
			Click(form, "button_ok");
			Assert.Equal(new[] { Created }, shown);
			Assert.True(form.IsDisposed);
			// The typed name "Ann's" is stored as "Ann`s", the Password column holds the hash
			// rather than "pw", and bnk_ys gives Bank 1.
			Assert.Equal("Ann`s|1oF2aLImA9EGeDyEioQo|1", Query("SELECT UserName || '|' || Password || '|' || Bank FROM Users"));
			// The new user gets 16 categories dated today: 15 Expense and one other. CASE is
			// non-null only for Income, so max returns that one Income row's name and side note.
			Assert.Equal("16|15|16|Salary|From office", Query("SELECT count(*) || '|' || sum(Type = 'Expense') || '|' || sum(Date = '" + DateTime.Now.ToShortDateString()
				+ "') || '|' || max(CASE Type WHEN 'Income' THEN Name || '|' || SideNote END) FROM Category WHERE [User] = 'Ann`s'"));
			Assert.Equal("Ann`s|City Bank|Main|12-34|500", Query("SELECT [User] || '|' || Name || '|' || Branch || '|' || AccountNo || '|' || Balance FROM BankInfo"));
		}

		[Theory]
		[InlineData("Please type the name of the account", "bnk_no", "", "pw", "pw")]
		[InlineData("Please type any option for the bank account", null, "Bob", "pw", "pw")]
		[InlineData("Please insert the name of the bank.", "bnk_ys", "Bob", "pw", "pw", "", "Main", "1", "5")]
		[InlineData("Please insert the branch of the bank.", "bnk_ys", "Bob", "pw", "pw", "City", "", "1", "5")]
		[InlineData("Please insert the account number.", "bnk_ys", "Bob", "pw", "pw", "City", "Main", "", "5")]
		[InlineData("Please insert a valid ammount for account balance", "bnk_ys", "Bob", "pw", "pw", "City", "Main", "1", "5.5")]
		[InlineData("This name is already taken.Please select a different one.", "bnk_no", "Ann's", "pw", "pw")]
		[InlineData("Passwords didnot match.", "bnk_no", "Bob", "pw", "px")]
		public void NewUserRefusesAndWritesNothing(string message, string bank, params string[] values)
		{
			// An existing user makes the duplicate-name case clash, since the typed "Ann's" maps
			// to this backtick form.
			Query("INSERT INTO Users VALUES ('Ann`s', 'pw', 0)");
			NewUser form = new NewUser();
			form.Show();
			Fill(form, bank, values);
			Click(form, "button_ok");
			Assert.Equal(new[] { message }, shown);
			Assert.False(form.IsDisposed);
			Assert.Equal("Ann`s", Query("SELECT group_concat(UserName) FROM Users"));
			Assert.Null(Query("SELECT Name FROM Category UNION SELECT Name FROM BankInfo"));
		}

		[Fact]
		public void NewUserBankOptionSwitchesBankFieldsAndCancelWritesNothing()
		{
			NewUser form = new NewUser();
			form.Show();
			Fill(form, "bnk_no", "Bob", "pw", "pw");
			foreach(string field in new[] { "bnk_name", "brnch", "acc_no", "bal" })
			{
				Assert.False(((TextBox)Field(form, field)).Enabled);
				Fill(form, "bnk_ys");
				Assert.True(((TextBox)Field(form, field)).Enabled);
				Fill(form, "bnk_no");
			}
			Click(form, "cancel");
			Assert.True(form.IsDisposed);
			Assert.Null(Query("SELECT UserName FROM Users"));
		}

		[Fact]
		public void StartShowsLoginAndExitEndsIt()
		{
			Form login = null;
			Run(delegate { StartUp.Main(null); }, delegate(Form top) { login = top; Click(top, "exit"); });
			Assert.IsType<Login>(login);
			Assert.True(login.IsDisposed);
		}

		[Fact]
		public void LoginOpensNewUserThenLogsTheNewAccountIn()
		{
			Login form = new Login();
			form.Show();
			Form dialog = null;
			Click(form, "new_user", delegate(Form top)
			{
				dialog = top;
				Fill(top, "bnk_no", "Ann's", "pw", "pw");
				Click(top, "button_ok");
			});
			Assert.IsType<NewUser>(dialog);
			// With bnk_no, Bank is 0 and no BankInfo row is written, yet the 16 categories still
			// are.
			Assert.Equal("0|16|0", Query("SELECT Bank || '|' || (SELECT count(*) FROM Category) || '|' || (SELECT count(*) FROM BankInfo) FROM Users"));
			Fill(form, null, "Ann's", "px");
			Click(form, "button_login");
			Assert.True(form.Visible);
			Fill(form, null, "Ann's", "pw");
			Click(form, "button_login");
			Assert.Equal(new[] { Created, "The user name or password is wrong.", "Welcome, Ann`s!" }, shown);
			Assert.True(form.IsDisposed);
		}
	}
}
