/*
 * Shows a small fixed-size dialog for picking a language with two radio buttons. OK opens Form2 as
 * a modal dialog when the first option is checked and Form3 otherwise, then disposes the opened
 * form once it closes. Quit ends the application, and Main runs this form as the application's
 * main window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestKGrid
{
	/// <summary>
	/// Choice of the language..
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton Op1;
		private System.Windows.Forms.RadioButton Op2;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnQuit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1() {
			InitializeComponent();
			
			// The first option is preselected, so OK always has a choice to act on; both buttons
			// sit in groupBox1, which makes them mutually exclusive.
			Op1.Checked = true;
			Op2.Checked = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
				
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Op1 = new System.Windows.Forms.RadioButton();
			this.Op2 = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnQuit = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Op2);
			this.groupBox1.Controls.Add(this.Op1);
			this.groupBox1.Location = new System.Drawing.Point(24, 40); 
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 16); 
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Choose Language";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 16); 
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.label2.TabIndex = 2;
			this.label2.Text = "إخــتر اللغــة";
			// 
			// Op1
			// 
			this.Op1.Location = new System.Drawing.Point(16, 24);
			this.Op1.Name = "Op1";
			this.Op1.Size = new System.Drawing.Size(120, 24);	
			this.Op1.TabIndex = 0;
			this.Op1.Text = " English language";
			// 
			// Op2
			// 
			this.Op2.Location = new System.Drawing.Point(160, 24);
			this.Op2.Name = "Op2";
			this.Op2.TabIndex = 1;
			this.Op2.Text = "اللغـــة العــربية";
			this.Op2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(152, 120);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnQuit
			// 
			this.btnQuit.Location = new System.Drawing.Point(232, 120);
			this.btnQuit.Name = "btnQuit";
			this.btnQuit.TabIndex = 4;
			this.btnQuit.Text = "Quit";
			this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 160);
			this.Controls.Add(this.btnQuit);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "Form1 : Your choice" ;
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		[STAThread]
		static void Main() 
		{
			// The message loop ends when this form closes.
			Application.Run(new Form1());
		}

		private void btnQuit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Any state other than Op1 checked, including neither being checked, goes to Form3.
			if (Op1.Checked == true)
			{
				Form2 f2 = new Form2();
				// ShowDialog blocks until the dialog closes, and a form shown this way is not
				// disposed on close, so the next line frees it.
				f2.ShowDialog();
				f2.Dispose();
			}
			else
			{
				Form3 f3 = new Form3();
				f3.ShowDialog();
				f3.Dispose();
			}
		}
	}
}
