/*
 * Sets up an MKFlexgrid.MKGrid control on a right-to-left form and lets buttons act on it. The
 * constructor runs after InitializeComponent and overrides some designer grid settings. Form3_Load
 * then sets alignment, marks columns 2 and 3 with CellType, writes header texts into row 0 and
 * fills the item lists of those two columns. The buttons delete the selected row or all rows,
 * write a fixed text into a cell, show the selected cell's text, or list every cell below row 0 in
 * lstAllData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestKGrid
{
	/// <summary>
	/// Form3 - In Arabic.
	/// </summary>
	public class Form3 : System.Windows.Forms.Form {
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnReadAll;
		private System.Windows.Forms.Button btnReadOne;
		private System.Windows.Forms.Button btnWriteCell;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnDelRow;
		private System.Windows.Forms.Button btnDelAll;
		private System.Windows.Forms.ListBox lstAllData;
		private MKFlexgrid.MKGrid mkGrid1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form3() {
			InitializeComponent();

			// These replace the designer values (SolidCols 0, AllCols 3), so the grid ends up with
			// 5 columns.
			mkGrid1.SolidCols = 1;
			mkGrid1.AllCols = 5;
			
			// One width is set for each of columns 0 to 4, matching AllCols = 5.
			mkGrid1.ColWidth(0, 60);
			mkGrid1.ColWidth(1, 50);
			mkGrid1.ColWidth(2, 150);
			mkGrid1.ColWidth(3, 150);
			mkGrid1.ColWidth(4, 50);
			// The loop bound reads AllCols, so it covers all five columns set above.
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
			this.btnDelRow.Location = new System.Drawing.Point(464, 192);
			this.btnDelRow.Name = "btnDelRow";
			this.btnDelRow.TabIndex = 3;
			this.btnDelRow.Text = "A‰ش≥√ ’جƒو";
			this.btnDelRow.Click += new System.EventHandler(this.btnDelRow_Click);
			// 
			// btnDelAll
			// 
			this.btnDelAll.Location = new System.Drawing.Point(464, 216);
			this.btnDelAll.Name = "btnDelAll";
			this.btnDelAll.TabIndex = 4;
			this.btnDelAll.Text = "A‰ش≥√ ’ج‰ء";
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(464, 336);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 13;
			this.btnExit.Text = "‘√’ﬂ≥√„ط";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnReadAll
			// 
			this.btnReadAll.Location = new System.Drawing.Point(464, 304);
			this.btnReadAll.Name = "btnReadAll";
			this.btnReadAll.TabIndex = 12;
			this.btnReadAll.Text = "اٌ«Ôيط ‘«ě‘ط";
			this.btnReadAll.Click += new System.EventHandler(this.btnReadAll_Click);
			// 
			// btnReadOne
			// 
			this.btnReadOne.Location = new System.Drawing.Point(464, 280);
			this.btnReadOne.Name = "btnReadOne";
			this.btnReadOne.TabIndex = 11;
			this.btnReadOne.Text = "اٌ«Ôيط üà’ب";
			this.btnReadOne.Click += new System.EventHandler(this.btnReadOne_Click);
			// 
			// btnWriteCell
			// 
			this.btnWriteCell.Location = new System.Drawing.Point(464, 248);
			this.btnWriteCell.Name = "btnWriteCell";
			this.btnWriteCell.TabIndex = 10;
			this.btnWriteCell.Text = "ط“؛ﬂط ü  ’ب";
			this.btnWriteCell.Click += new System.EventHandler(this.btnWriteCell_Click);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(248, 248);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 32);
			this.label1.TabIndex = 14;
			this.label1.Text = "ﬁا €ا ذ⌠ ا‫“؛ﬂط‬ [ط“؛ﬂط ü  ’ب]ط ǘ®ج “    ◊جة (0 ، 1) à— («ةو⌠ ©ذ⌠»";
			// 
			// lstAllData
			// 
			this.lstAllData.Location = new System.Drawing.Point(344, 208);
			this.lstAllData.Name = "lstAllData";
			this.lstAllData.Size = new System.Drawing.Size(96, 147);
			this.lstAllData.TabIndex = 15;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(344, 192);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "«‘⌠‹ ’جƒو:";
			// 
			// mkGrid1
			// 
			this.mkGrid1.AllCols = 3;
			this.mkGrid1.AllRows = 2;
			this.mkGrid1.AnyCol = 0;
			this.mkGrid1.AnyRow = 1;
			this.mkGrid1.ColSelect = 1;
			this.mkGrid1.Location = new System.Drawing.Point(16, 8);
			this.mkGrid1.Name = "mkGrid1";
			this.mkGrid1.RightDirection = true;
			this.mkGrid1.RowSelect = 0;
			this.mkGrid1.Size = new System.Drawing.Size(512, 176);
			this.mkGrid1.SolidCols = 0;
			this.mkGrid1.SolidRows = 1;
			this.mkGrid1.TabIndex = 17;
			// 
			// Form3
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
			this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.MaximizeBox = false;
			this.Name = "Form3";
			this.Text = "Form3 : اللغـــة العــربية";
			this.Load += new System.EventHandler(this.Form3_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FillCombo()
		{
			// Each column's list is cleared before its items are added; column 2 gets six items
			// and column 3 gets ten.
			mkGrid1.ComboClear(2);
			mkGrid1.ComboAddItem(2, "«‘⌠‹");
			mkGrid1.ComboAddItem(2, "«‌⌠àè«");
			mkGrid1.ComboAddItem(2, "«·«√َ«‰");
			mkGrid1.ComboAddItem(2, "≈ي Óاخ");
			mkGrid1.ComboAddItem(2, "«·„ِ«ط Ë«ن");
			mkGrid1.ComboAddItem(2, "«·éè«ِّō  Ë«ě");
						
			mkGrid1.ComboClear(3);
			mkGrid1.ComboAddItem(3, "«‹«ëذ");
			mkGrid1.ComboAddItem(3, "«á“ش«خےðç");
			mkGrid1.ComboAddItem(3, "»ö·ج‰");
			mkGrid1.ComboAddItem(3, "ëىóبےè⌠ج");
			mkGrid1.ComboAddItem(3, "·‰ىôè⌠ં");
			mkGrid1.ComboAddItem(3, "·جج");
			mkGrid1.ComboAddItem(3, "„ة‘طج");
			mkGrid1.ComboAddItem(3, "„جÒخج");
			mkGrid1.ComboAddItem(3, "عجك");
			mkGrid1.ComboAddItem(3, "Ó‘آك«ح");
		}

		private void Form3_Load(object sender, System.EventArgs e)
		{
			mkGrid1.Alignment(-1, MKFlexgrid.MKGrid.AlignmentConstants.Left);
	
			// Columns 2 and 3 are the same columns whose lists FillCombo fills at the end of this
			// handler.
			mkGrid1.CellType(2, true);
			mkGrid1.CellType(3, true);
			// Row 0 holds the five header texts, one for each column; btnReadAll_Click skips this
			// row.
			mkGrid1.setCellText(0, 0, "Név");
			mkGrid1.setCellText(0, 1, "Kor");
			mkGrid1.setCellText(0, 2, "Uafvsrzag");
			mkGrid1.setCellText(0, 3, "Ч­jses");
			mkGrid1.setCellText(0, 4, "AV");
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
			// Always writes to row 1, column 0, the first cell after header row 0.
			int r=1, c=0;
			
			string myData = "Visual Studio";

			mkGrid1.setCellText(r, c, myData);
		}

		private void btnReadOne_Click(object sender, System.EventArgs e)
		{
			// Uses the grid's current selection. With the designer values RowSelect 0 and
			// ColSelect 1, this reads header cell (0, 1) until the selection changes.
			int r = mkGrid1.RowSelect;
			int c = mkGrid1.ColSelect;

			string data = mkGrid1.getCellText(r, c);

			MessageBox.Show("’ف "+r+" , ‘©ف "+c+"  , Ë«ن "+data);
		}

		private void btnReadAll_Click(object sender, System.EventArgs e)
		{
			// Row 0 is skipped as the header row. The list is cleared on each click, so it shows
			// the grid as it is now.
			lstAllData.Items.Clear();
			// For example, with AllRows 2 and AllCols 5 this adds five entries, for cells (1,0)
			// through (1,4).
			for (int r=1; r<mkGrid1.AllRows; r++)
			{
				for (int c=0; c<mkGrid1.AllCols; c++)
				{
					string data = mkGrid1.getCellText(r, c);

					string strCell = "ëىذ®( " + r + " , " + c + " )  =  " + data;

					lstAllData.Items.Add(strCell);
				}
			}

		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Closing returns control to Form1's ShowDialog call, which then disposes this form.
			this.Close();
		}
	}
}
