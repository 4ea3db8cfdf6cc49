using System.Drawing;
using System.Windows.Forms;
namespace TrackWallet
{
	public partial class NewUser
	{
		private void InitializeComponent()
		{
			label1 = new Label();
			name = new TextBox();
			label2 = new Label();
			pass = new TextBox();
			label3 = new Label();
			repass = new TextBox();
			button_ok = new Button();
			cancel = new Button();
			label4 = new Label();
			label5 = new Label();
			bnk_ys = new RadioButton();
			bnk_no = new RadioButton();
			label6 = new Label();
			label7 = new Label();
			label8 = new Label();
			label9 = new Label();
			bnk_name = new TextBox();
			brnch = new TextBox();
			acc_no = new TextBox();
			bal = new TextBox();
			label1.Location = new Point(16, 16);
			label1.Text = "User name";
			name.Location = new Point(136, 16);
			label2.Location = new Point(16, 48);
			label2.Text = "Password";
			pass.Location = new Point(136, 48);
			pass.PasswordChar = '*';
			label3.Location = new Point(16, 80);
			label3.Text = "Password again";
			repass.Location = new Point(136, 80);
			repass.PasswordChar = '*';
			label4.Location = new Point(16, 120);
			label4.Text = "Bank account";
			label5.AutoSize = true;
			label5.Location = new Point(16, 148);
			label5.Text = "Do you have a bank account?";
			bnk_ys.Location = new Point(16, 172);
			bnk_ys.Text = "Yes";
			bnk_ys.CheckedChanged += bnk_ys_CheckedChanged;
			bnk_no.Location = new Point(136, 172);
			bnk_no.Text = "No";
			bnk_no.CheckedChanged += bnk_no_CheckedChanged;
			label6.Location = new Point(16, 208);
			label6.Text = "Bank name";
			label7.Location = new Point(16, 240);
			label7.Text = "Branch";
			label8.Location = new Point(16, 272);
			label8.Text = "Account number";
			label9.Location = new Point(16, 304);
			label9.Text = "Balance";
			bnk_name.Location = new Point(136, 208);
			brnch.Location = new Point(136, 240);
			acc_no.Location = new Point(136, 272);
			bal.Location = new Point(136, 304);
			button_ok.Location = new Point(136, 344);
			button_ok.Text = "OK";
			button_ok.Click += button_ok_Click;
			cancel.Location = new Point(224, 344);
			cancel.Text = "Cancel";
			cancel.Click += cancel_Click;
			ClientSize = new Size(360, 384);
			Controls.AddRange(new Control[] {
				label1, name, label2, pass, label3, repass,
				button_ok, cancel, label4, label5, bnk_ys, bnk_no,
				label6, label7, label8, label9, bnk_name, brnch, acc_no, bal});
			Text = "New User";
		}
	}
}
