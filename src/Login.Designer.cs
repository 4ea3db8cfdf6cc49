using System.Drawing;
using System.Windows.Forms;
namespace TrackWallet
{
	public partial class Login
	{
		private void InitializeComponent()
		{
			label1 = new Label();
			name = new TextBox();
			label2 = new Label();
			pass = new TextBox();
			button_login = new Button();
			new_user = new Button();
			exit = new Button();
			label1.Location = new Point(16, 16);
			label1.Text = "User name";
			name.Location = new Point(120, 16);
			label2.Location = new Point(16, 48);
			label2.Text = "Password";
			pass.Location = new Point(120, 48);
			pass.PasswordChar = '*';
			button_login.Location = new Point(16, 88);
			button_login.Text = "Login";
			button_login.Click += button_login_Click;
			new_user.Location = new Point(96, 88);
			new_user.Text = "New User";
			new_user.Click += new_user_Click;
			exit.Location = new Point(176, 88);
			exit.Text = "Exit";
			exit.Click += exit_Click;
			ClientSize = new Size(268, 128);
			Controls.AddRange(new Control[] {
				label1, name, label2, pass, button_login, new_user, exit});
			Text = "TrackWallet Login";
		}
	}
}
