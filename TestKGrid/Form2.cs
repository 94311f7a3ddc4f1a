/*
 * Shows an English grid demo as a dialog opened from Form1. The constructor replaces the
 * designer's grid settings with five columns and their widths. Form2_Load then marks columns 2 and
 * 3 with cell type true, writes the header row 0 and fills those columns' lists through FillCombo.
 * The buttons act on the grid in place: one writes a fixed cell, one reads the selected cell into
 * a message box, one copies every data row into lstAllData, two delete rows, and Exit closes the
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestKGrid
{
	/// <summary>
	/// Form2 - In English.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form {
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnReadAll;
		private System.Windows.Forms.Button btnReadOne;
		private System.Windows.Forms.Button btnWriteCell;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnDelRow;
		private System.Windows.Forms.Button btnDelAll;
		private System.Windows.Forms.ListBox lstAllData;
		/// <summary>
		/// The grid that every handler reads and writes. Row 0 holds the headers and data starts at
		/// row 1.
		/// </summary>
		private MKFlexgrid.MKGrid mkGrid1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form2() {
			InitializeComponent();

			// Set after InitializeComponent, so these replace the designer's SolidCols of 1 and
			// AllCols of 3. The grid then has five columns, indices 0 to 4.
			mkGrid1.SolidCols = 0;
			mkGrid1.AllCols = 5;
			
			// The widths sum to 490 (120+50+110+110+100).
			mkGrid1.ColWidth(0, 120);
			mkGrid1.ColWidth(1, 50);
			mkGrid1.ColWidth(2, 110);
			mkGrid1.ColWidth(3, 110);
			mkGrid1.ColWidth(4, 100);
			// One call per column index.
			for (int c=0; c<mkGrid1.AllCols; c++)
				mkGrid1.FixedAlignCenter(c);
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
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnDelRow = new System.Windows.Forms.Button();
			this.btnDelAll = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnReadAll = new System.Windows.Forms.Button();
			this.btnReadOne = new System.Windows.Forms.Button();
			this.btnWriteCell = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lstAllData = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mkGrid1 = new MKFlexgrid.MKGrid();
			this.SuspendLayout();
			// 
			// btnDelRow
			// 
			this.btnDelRow.Location = new System.Drawing.Point(448, 192);
			this.btnDelRow.Name = "btnDelRow";
			this.btnDelRow.TabIndex = 3;
			this.btnDelRow.Text = "Delete Row";
			this.btnDelRow.Click += new System.EventHandler(this.btnDelRow_Click);
			// 
			// btnDelAll
			// 
			this.btnDelAll.Location = new System.Drawing.Point(448, 216);
			this.btnDelAll.Name = "btnDelAll";
			this.btnDelAll.TabIndex = 4;
			this.btnDelAll.Text = "Delete All";
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(448, 336);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 13;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnReadAll
			// 
			this.btnReadAll.Location = new System.Drawing.Point(448, 304);
			this.btnReadAll.Name = "btnReadAll";
			this.btnReadAll.TabIndex = 12;
			this.btnReadAll.Text = "Read Grid";
			this.btnReadAll.Click += new System.EventHandler(this.btnReadAll_Click);
			// 
			// btnReadOne
			// 
			this.btnReadOne.Location = new System.Drawing.Point(448, 280);
			this.btnReadOne.Name = "btnReadOne";
			this.btnReadOne.TabIndex = 11;
			this.btnReadOne.Text = "Read Cell";
			this.btnReadOne.Click += new System.EventHandler(this.btnReadOne_Click);
			// 
			// btnWriteCell
			// 
			this.btnWriteCell.Location = new System.Drawing.Point(448, 248);
			this.btnWriteCell.Name = "btnWriteCell";
			this.btnWriteCell.TabIndex = 10;
			this.btnWriteCell.Text = "Write Cell";
			this.btnWriteCell.Click += new System.EventHandler(this.btnWriteCell_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(200, 248);
			this.label1.Name = "label1";
			this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label1.Size = new System.Drawing.Size(232, 32);
			this.label1.TabIndex = 14;
			this.label1.Text = "Click the Button [Write Cell] to Write \"Visual Studio\" to the Cell (1, 0)";
			// 
			// lstAllData
			// 
			this.lstAllData.Location = new System.Drawing.Point(24, 208);
			this.lstAllData.Name = "lstAllData";
			this.lstAllData.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstAllData.Size = new System.Drawing.Size(152, 147);
			this.lstAllData.TabIndex = 15;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 192);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "All data from Grid:";
			// 
			// mkGrid1
			// 
			this.mkGrid1.AllCols = 3;
			this.mkGrid1.AllRows = 2;
			this.mkGrid1.AnyCol = 1;
			this.mkGrid1.AnyRow = 1;
			this.mkGrid1.ColSelect = 1;
			this.mkGrid1.Location = new System.Drawing.Point(16, 8);
			this.mkGrid1.Name = "mkGrid1";
			this.mkGrid1.RightDirection = false;
			this.mkGrid1.RowSelect = 1;
			this.mkGrid1.Size = new System.Drawing.Size(512, 176);
			this.mkGrid1.SolidCols = 1;
			this.mkGrid1.SolidRows = 1;
			this.mkGrid1.TabIndex = 17;
			// 
			// Form2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(546, 376);
			this.Controls.Add(this.mkGrid1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstAllData);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnReadAll);
			this.Controls.Add(this.btnReadOne);
			this.Controls.Add(this.btnWriteCell);
			this.Controls.Add(this.btnDelAll);
			this.Controls.Add(this.btnDelRow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form2";
			this.Text = "Form2 : English language";
			this.Load += new System.EventHandler(this.Form2_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FillCombo()
		{
			// The list is cleared before adding, so calling this again does not append the lists a
			// second time.
			mkGrid1.ComboClear(2);
			mkGrid1.ComboAddItem(2, "Egypt");
			mkGrid1.ComboAddItem(2, "France");
			mkGrid1.ComboAddItem(2, "Germany");
			mkGrid1.ComboAddItem(2, "Italy");
			mkGrid1.ComboAddItem(2, "U. K.");
			mkGrid1.ComboAddItem(2, "U. S.");
						
			mkGrid1.ComboClear(3);
			mkGrid1.ComboAddItem(3, "Cairo");
			mkGrid1.ComboAddItem(3, "Berlin");
			mkGrid1.ComboAddItem(3, "Alexandria");
			mkGrid1.ComboAddItem(3, "Frankfurt");
			mkGrid1.ComboAddItem(3, "London");
			mkGrid1.ComboAddItem(3, "Lyon");
			mkGrid1.ComboAddItem(3, "Miami");
			mkGrid1.ComboAddItem(3, "Milan");
			mkGrid1.ComboAddItem(3, "Paris");
			mkGrid1.ComboAddItem(3, "Rome");
		}

		private void Form2_Load(object sender, System.EventArgs e)
		{
			// Columns 2 and 3 are Country and City. FillCombo fills the lists for these same
			// indices.
			mkGrid1.CellType(2, true);
			mkGrid1.CellType(3, true);
			// Row 0 holds the headers, so data rows start at 1.
			mkGrid1.setCellText(0, 0, "Name");
			mkGrid1.setCellText(0, 1, "Age");
			mkGrid1.setCellText(0, 2, "Country");
			mkGrid1.setCellText(0, 3, "City");
			mkGrid1.setCellText(0, 4, "Phone");
			// Runs after the CellType calls and after the constructor has set AllCols to 5, so it
			// fills the lists of columns the grid already has.
			FillCombo();
		}

		private void btnDelRow_Click(object sender, System.EventArgs e)
		{
			mkGrid1.DelRow();
		}

		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			mkGrid1.DelAll();
		}

		private void btnWriteCell_Click(object sender, System.EventArgs e)
		{
			// Targets the Name column of the first data row, the cell named in label1's text. The
			// designer's AllRows of 2 means this row is present from the start.
			int r=1, c=0;
			
			string myData = "Visual Studio";

			mkGrid1.setCellText(r, c, myData);
		}

		private void btnReadOne_Click(object sender, System.EventArgs e)
		{
			// Reads whatever cell is currently selected, not a fixed position.
			int r = mkGrid1.RowSelect;
			int c = mkGrid1.ColSelect;

			string data = mkGrid1.getCellText(r, c);

			// With the designer's RowSelect and ColSelect of 1, and no selection change yet, this
			// shows "Row = 1 ,  Col = 1  ,  Data = " followed by that cell's text.
			MessageBox.Show("Row = "+r+" ,  Col = "+c+"  ,  Data = "+data);
		}

		private void btnReadAll_Click(object sender, System.EventArgs e)
		{
			// Row 0 is skipped as the header row. If only that row remains, nothing is listed.
			// The list is cleared first, so it shows the grid as it is now.
			lstAllData.Items.Clear();
			// AllRows and AllCols are read again on each pass, so the bounds follow any deletions.
			// With 2 rows and 5 columns this adds five entries, Cell (1, 0 ) through Cell (1, 4 ).
			for (int r=1; r<mkGrid1.AllRows; r++)
			{
				for (int c=0; c<mkGrid1.AllCols; c++)
				{
					string data = mkGrid1.getCellText(r, c);

					string strCell = "Cell (" + r + ", " + c + " )  =  " + data;

					lstAllData.Items.Add(strCell);
				}
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Closing ends Form1's ShowDialog call, and Form1 then disposes this form.
			this.Close();
		}
	}
}
