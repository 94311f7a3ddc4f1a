/*
 * Wraps a FlexGrid ActiveX control in a user control and adds in-place editing: a borderless text
 * box or a per-column drop-down list is laid over the clicked cell, and its value is written back
 * when focus leaves it. Mouse-down and key-down save the cell's text in AnyData and its column in
 * LastCol. A click or Enter then opens the editor, and SetCellValue commits it from the Leave,
 * Enter and LeaveCell handlers. CellCombo and lstItems are indexed by column and are rebuilt
 * whenever the column count changes. Cell positions from the grid are in twips and are divided by
 * 15 to place editors in pixels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AxMSFlexGridLib;
namespace MKFlexgrid
{
	public class MKGrid : System.Windows.Forms.UserControl
	{		
		#region goes from 1 to cmbNum
		private System.Windows.Forms.TextBox txtCell;
		public AxMSFlexGridLib.AxMSFlexGrid flxGrid;
		/// <summary>
		/// Drop-down editors, one per column, indexed by column number; slot 0 is created but never
		/// added to the control.
		/// </summary>
		private System.Windows.Forms.ComboBox[] lstItems;
		/// <summary>
		/// Column count the editor arrays are sized for; it is set from Cols in the constructor and
		/// in AllCols.
		/// </summary>
		private int cmbNum;

		#endregion
		/// <summary>
		/// Per-column flag set with CellType: true opens that column's list, false opens the text
		/// box.
		/// </summary>
		private bool[] CellCombo;
		/// <summary>
		/// Column of the cell being edited, taken from ColSel; it picks which list SetCellValue,
		/// DataFromList and the combo handlers use.
		/// </summary>
		private int LastCol;
		/// <summary>
		/// Text of the cell before editing; it seeds the editor and is written back on Escape or
		/// Scroll.
		/// </summary>
		private string AnyData;
		private System.Windows.Forms.PictureBox picAbout;
		/// <summary>
		/// Set while txtCell_KeyDown moves the row, so flxGrid_Enter skips its commit.
		/// </summary>
		private bool bDoNotEdit;

		private System.ComponentModel.Container components = null;

		public MKGrid()
		{
			InitializeComponent();
			this.flxGrid.Top=4;
			this.flxGrid.Left=4;
			this.flxGrid.Rows=2;
			this.flxGrid.Cols=3;
			// The grid starts with 3 columns, so AddCombo builds lists 0 to 3 and adds lists 1 to
			// 3 to the control.
			this.cmbNum= this.flxGrid.Cols;
			this.AddCombo();
			this.lstItems[this.cmbNum].Visible=false;
			this.txtCell.Visible=false;
			// Leaves 4 pixels on each side and 20 at the bottom for picAbout; Paint and Resize
			// repeat this layout.
			this.flxGrid.Width=this.Width-8;
			this.flxGrid.Height=this.Height-20;
			this.flxGrid.AllowBigSelection=false;
			this.picAbout.Left=4;
			this.picAbout.Top=this.Height-this.picAbout.Height-4;
		}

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

		#region Properties
		public int AnyCol
		{
			get
			{
				return  this.flxGrid.Col;
			}
			set
			{
				this.flxGrid.Col=value;
			}
		}
		public int AnyRow
		{
			get
			{
				return  this.flxGrid.Row;
			}
			set
			{
				this.flxGrid.Row=value;
			}
		}
		public int AllCols
		{
			get
			{
				return  this.flxGrid.Cols;
			}
			set
			{
				// Setting the column count replaces both editor arrays, so CellType flags and list
				// items set earlier are not kept; call CellType and ComboAddItem after this.
				this.flxGrid.Cols=value;
				this.cmbNum=value;
				this.AddCombo();
			}
		}
		public int AllRows
		{
			get
			{
				return  this.flxGrid.Rows;
			}
			set
			{
				this.flxGrid.Rows=value;
			}
		}
		public int SolidCols
		{
			get
			{
				return  this.flxGrid.FixedCols;
			}
			set
			{
				this.flxGrid.FixedCols=value;
			}
		}
		public int SolidRows
		{
			get
			{
				return  this.flxGrid.FixedRows;
			}
			set
			{
				this.flxGrid.FixedRows=value;
			}
		}
		public int ColSelect
		{
			get
			{
				return  this.flxGrid.ColSel;
			}
			set
			{
				this.flxGrid.ColSel=value;
			}
		}
		public int RowSelect
		{
			get
			{
				return  this.flxGrid.RowSel;
			}
			set
			{
				this.flxGrid.RowSel=value;
			}
		}
		public bool RightDirection
		{
			get
			{
				return  this.flxGrid.RightToLeft;
			}
			set
			{
				this.flxGrid.RightToLeft=value;
			}
		}
		#endregion

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MKGrid));
			this.flxGrid = new AxMSFlexGridLib.AxMSFlexGrid();
			this.txtCell = new System.Windows.Forms.TextBox();
			this.picAbout = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.flxGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// flxGrid
			// 
			this.flxGrid.Location = new System.Drawing.Point(8, 8);
			this.flxGrid.Name = "flxGrid";
			this.flxGrid.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flxGrid.OcxState")));
			this.flxGrid.Size = new System.Drawing.Size(288, 64);
			this.flxGrid.TabIndex = 0;
			this.flxGrid.ClickEvent += new System.EventHandler(this.flxGrid_ClickEvent);
			this.flxGrid.KeyDownEvent += new AxMSFlexGridLib.DMSFlexGridEvents_KeyDownEventHandler(this.flxGrid_KeyDownEvent);
			this.flxGrid.Scroll += new System.EventHandler(this.flxGrid_Scroll);
			this.flxGrid.LeaveCell += new System.EventHandler(this.flxGrid_LeaveCell);
			this.flxGrid.Enter += new System.EventHandler(this.flxGrid_Enter);
			this.flxGrid.MouseDownEvent += new AxMSFlexGridLib.DMSFlexGridEvents_MouseDownEventHandler(this.flxGrid_MouseDownEvent);
			// 
			// txtCell
			// 
			this.txtCell.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtCell.Location = new System.Drawing.Point(16, 80);
			this.txtCell.Name = "txtCell";
			this.txtCell.Size = new System.Drawing.Size(64, 13);
			this.txtCell.TabIndex = 1;
			this.txtCell.Text = "";
			this.txtCell.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCell_KeyDown);
			this.txtCell.Leave += new System.EventHandler(this.txtCell_Leave);
			// 
			// picAbout
			// 
			this.picAbout.Image = ((System.Drawing.Image)(resources.GetObject("picAbout.Image")));
			this.picAbout.Location = new System.Drawing.Point(2, 96);
			this.picAbout.Name = "picAbout";
			this.picAbout.Size = new System.Drawing.Size(294, 13);
			this.picAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picAbout.TabIndex = 2;
			this.picAbout.TabStop = false;
			// 
			// MKGrid
			// 
			this.Controls.Add(this.picAbout);
			this.Controls.Add(this.txtCell);
			this.Controls.Add(this.flxGrid);
			this.Name = "MKGrid";
			this.Size = new System.Drawing.Size(298, 112);
			this.Resize += new System.EventHandler(this.MKGrid_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MKGrid_Paint);
			((System.ComponentModel.ISupportInitialize)(this.flxGrid)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// index is a column from 0 to AllCols; a larger one throws IndexOutOfRangeException. A
		/// combo column with no items shows the warning from Combo_Enter when opened.
		/// </summary>
		public void CellType(int index,bool IsCombo)
		{
			this.CellCombo[index]=IsCombo;
		}

		public void ComboClear(int index)
		{
			this.lstItems[index].Items.Clear();
		}
		public void ComboAddItem(int index,string Item)
		{
			this.lstItems[index].Items.Add(Item);
		}
		public int ComboListCount(int index)
		{
			return this.lstItems[index].Items.Count;
		}

		public enum AlignmentConstants
		{
			Left
		}
		/// <summary>
		/// Left is the only enum value, so no other value can be passed.
		/// </summary>
		public void Alignment(int index,AlignmentConstants align)
		{
			if(align==AlignmentConstants.Left)
				this.ColAlignLeft(index);
		}
		public void ColAlignLeft(int index)
		{
			// When RightToLeft is on, the right-center setting is used instead; ColAlignRight and
			// the Fixed methods swap left and right the same way.
			if(this.flxGrid.RightToLeft)
				this.flxGrid.set_ColAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignRightCenter);
			else
				this.flxGrid.set_ColAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignLeftCenter);
		}
		public void ColAlignRight(int index)
		{
			if(this.flxGrid.RightToLeft)
				this.flxGrid.set_ColAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignLeftCenter);
			else
				this.flxGrid.set_ColAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignRightCenter);

		}
		public void ColAlignCenter(int index)
		{
			this.flxGrid.set_ColAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignCenterCenter);
		}
		public void FixedAlignLeft(int index)
		{
			if(this.flxGrid.RightToLeft)
				this.flxGrid.set_FixedAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignRightCenter);
			else
				this.flxGrid.set_FixedAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignLeftCenter);
		}
		public void FixedAlignRight(int index)
		{
			if(this.flxGrid.RightToLeft)
				this.flxGrid.set_FixedAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignLeftCenter);
			else
				this.flxGrid.set_FixedAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignRightCenter);
		}
		public void FixedAlignCenter(int index)
		{
			this.flxGrid.set_FixedAlignment(index,(short)MSFlexGridLib.AlignmentSettings.flexAlignCenterCenter);
		}
		public void ColWidth(int index,int colWidth)
		{
			// colWidth is in pixels and is multiplied by 15 to give twips, so 80 becomes 1200.
			this.flxGrid.set_ColWidth(index,colWidth*15);
		}
		public string getCellText(int row,int col)
		{
			return this.flxGrid.get_TextMatrix(row,col);
		}
		public void setCellText(int row,int col,string textMatrix)
		{
			this.flxGrid.set_TextMatrix(row,col,textMatrix);
		}

		private void AddControls(int cNumber)
		{
			// One slot per column plus one, so index 0 through cNumber is valid. Only slots 1 to
			// cNumber are set up and added to the control by AddCombo. Every slot starts hidden, so
			// SetCellValue finds no open list in column 0.
			this.lstItems=new ComboBox[cNumber+1];
			this.CellCombo=new bool[cNumber+1];
			for(int i=0; i<cNumber+1; ++i)
			{
				this.lstItems[i]=new  System.Windows.Forms.ComboBox();
				this.lstItems[i].Visible=false;
			}		
		}
		private void AddCombo()
		{
			int LocX=8;
			int LocY=8;
			this.AddControls(this.cmbNum);
			for(int i=1; i<this.cmbNum+1;++i)
			{
				this.lstItems[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.lstItems[i].Tag=i;
				this.lstItems[i].Width=72;
				this.lstItems[i].Height=24;
				// Lists are stacked 32 pixels apart from y 8; a fourth list would land at 104,
				// past 80, so it starts a new column at x 88. These spots only hold until
				// DataFromList moves a list over a cell.
				if(LocY>80)
				{
					LocY=8;
					LocX=LocX+this.lstItems[i].Width+8;
				}
				this.lstItems[i].Left=LocX;
				this.lstItems[i].Top=LocY;
				LocY=LocY+ this.lstItems[i].Height+8;
				this.Controls.Add(this.lstItems[i]);
				this.lstItems[i].Visible=false;
				this.lstItems[i].Enter+=new EventHandler(Combo_Enter);
				this.lstItems[i].KeyDown+=new KeyEventHandler(Combo_KeyDown);
				this.lstItems[i].Leave+=new EventHandler(Combo_Leave);
			}		
		}
		private void SetCellValue()
		{
			// ColSel picks the list to check; a column past cmbNum throws
			// IndexOutOfRangeException.
			this.LastCol=this.flxGrid.ColSel;
			// The text box is checked first and returns, so one call commits at most one editor.
			// Writing flxGrid.Text writes the grid's current cell.
			if(this.txtCell.Visible)
			{
				this.flxGrid.Text=this.txtCell.Text;
				this.txtCell.Text="";
				this.txtCell.Visible=false;
				return ;
			}
			if(this.lstItems[this.LastCol].Visible)
			{
				this.flxGrid.Text=this.lstItems[this.LastCol].Text;
				this.lstItems[this.LastCol].Visible=false;
			}
		}
		private void GridEdit()
		{
			// Colors and font are copied from the grid so the box matches the cell it covers.
			this.txtCell.BackColor=this.flxGrid.BackColor;
			this.txtCell.ForeColor=this.flxGrid.ForeColor;
			this.txtCell.Font=this.flxGrid.Font;
			// CellLeft and CellTop are grid-relative twips; dividing by 15 gives pixels, and
			// adding the grid's offset makes them relative to this control.
			this.txtCell.Left=(this.flxGrid.CellLeft/15)+this.flxGrid.Left;
			this.txtCell.Top=(this.flxGrid.CellTop/15)+this.flxGrid.Top;
			this.txtCell.Width=this.flxGrid.CellWidth/15;
			this.txtCell.Height=this.flxGrid.CellHeight/15;
			this.txtCell.Visible=true;
			this.txtCell.BringToFront();
			this.txtCell.Focus();
			// The text is set after Focus and then fully selected, so typing replaces the old
			// value.
			this.txtCell.Text=this.AnyData;
			this.txtCell.SelectionStart=0;
			this.txtCell.SelectionLength=this.txtCell.Text.Length;
		}
		private void DataFromList()
		{
			this.lstItems[this.LastCol].Top=(this.flxGrid.CellTop/15)+this.flxGrid.Top;
			this.lstItems[this.LastCol].Left=(this.flxGrid.CellLeft/15)+this.flxGrid.Left;
			this.lstItems[this.LastCol].Width=this.flxGrid.CellWidth/15;
			this.lstItems[this.LastCol].Visible=true;
			// Focus fires Combo_Enter, which selects the saved value or the first item.
			this.lstItems[this.LastCol].Focus();
			this.lstItems[this.LastCol].BringToFront();
		}
		public void DelRow()
		{
			this.txtCell.Visible=false;
			this.flxGrid.Focus();			
			// With only the header and one data row, that row is cleared instead of removed, so
			// the grid never drops to the header alone.
			if(this.flxGrid.Rows==2)
			{
				for(int i=0; i<=this.flxGrid.Cols-1; ++i)
				{
					this.flxGrid.set_TextMatrix(1,i,"");
				}
				return ;
			}
			int indx=this.flxGrid.RowSel;
			// The last row is left in place, so calling this with RowSel on the last row only
			// hides the editor.
			if(indx < this.flxGrid.Rows-1)
				this.flxGrid.RemoveItem(indx);
		}
		public void DelAll()
		{
			// Setting Rows to 2 drops every data row except the first, which is then cleared and
			// made current.
			this.flxGrid.Rows=2;
			for(int i=0; i<=this.flxGrid.Cols-1; ++i)
			{
				this.flxGrid.set_TextMatrix(1,i,"");
			}
			this.flxGrid.Row=1;
			this.flxGrid.Col=1;
		}

		private void flxGrid_Enter(object sender, System.EventArgs e)
		{
			if(this.bDoNotEdit)
				return ;
			this.SetCellValue();
		}
		private void flxGrid_MouseDownEvent(object sender, AxMSFlexGridLib.DMSFlexGridEvents_MouseDownEvent e)
		{
			// Runs before the click event, so flxGrid_ClickEvent and the editors see the cell's
			// text from before editing.
			int currentRow=this.flxGrid.RowSel;
			this.LastCol=this.flxGrid.ColSel;
			this.AnyData=this.flxGrid.get_TextMatrix(currentRow,LastCol);
		}
	
		private void flxGrid_ClickEvent(object sender, System.EventArgs e)
		{
			int fxrows=this.flxGrid.FixedRows;
			int fxcols=this.flxGrid.FixedCols;
			// Only cells past the fixed rows and columns open an editor; with one fixed row and
			// column, a click on row 0 or column 0 does nothing.
			if((this.flxGrid.MouseCol>(fxcols-1))& (this.flxGrid.MouseRow>(fxrows-1)))
			{
				if(this.CellCombo[this.flxGrid.Col])
				{
					this.DataFromList();
					return ;
				}
				this.GridEdit();
			}
		}

		private void flxGrid_KeyDownEvent(object sender, AxMSFlexGridLib.DMSFlexGridEvents_KeyDownEvent e)
		{
			int currRow=this.flxGrid.RowSel;
			this.LastCol=this.flxGrid.ColSel;
			this.AnyData=this.flxGrid.get_TextMatrix(currRow,this.LastCol);
			if(e.keyCode==(short)Keys.Enter)
			{
				// On Enter, AnyData is read again from the current cell's Text before the editor
				// opens.
				this.AnyData =this.flxGrid.Text;
				if(this.CellCombo[this.flxGrid.Col])
				{
					this.DataFromList();
					return ;
				}
				this.GridEdit();
			}
		}

		private void flxGrid_LeaveCell(object sender, System.EventArgs e)
		{
			this.SetCellValue();
			// After committing, a new row is added when the cell being left is in the last row and
			// has text, so there is always a row to type into; with Rows 2, typing into row 1 and
			// leaving makes Rows 3.
			if((this.flxGrid.Text.Length>0)& (this.flxGrid.Row==(this.flxGrid.Rows-1)))
			{
				this.flxGrid.Rows=this.flxGrid.Rows+1;
			}
		
		}

		private void flxGrid_Scroll(object sender, System.EventArgs e)
		{
			// Any open editor is hidden and the saved text is put back into the current cell,
			// which drops an edit in progress.
			this.LastCol=this.flxGrid.ColSel;
			this.txtCell.Visible=false;
			this.lstItems[this.LastCol].Visible=false;
			this.flxGrid.Text =this.AnyData;
			
		}
		private void txtCell_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Moving focus to the grid fires Leave, which commits the text.
				case Keys.Enter:
					this.flxGrid.Focus();
					break;
				// The box is hidden before focus moves, so SetCellValue finds no open editor and
				// the cell keeps its old text.
				case Keys.Escape:
					this.txtCell.Visible=false;
					this.flxGrid.Focus();
					break;
				// DoEvents lets the Leave commit finish before the row changes, and the bounds
				// checks keep the row off the header and inside the last row.
				case Keys.Up:
					this.flxGrid.Focus();
					Application.DoEvents();
					if(this.flxGrid.Row <= this.flxGrid.FixedRows)
						break;
					this.bDoNotEdit=true;
					this.flxGrid.Row = (this.flxGrid.Row)-1;
					this.bDoNotEdit=false;
					break;
				case Keys.Down:
					this.flxGrid.Focus();
					Application.DoEvents();
					if(this.flxGrid.Row >= this.flxGrid.Rows-1)
						break;
					this.bDoNotEdit=true;
					this.flxGrid.Row = (this.flxGrid.Row)+1;
					this.bDoNotEdit=false;
					break;
				case Keys.Right: break;
			}	
		}
		private void Combo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Enter writes the list's text into the current cell and hides the list.
				case Keys.Enter:
					this.flxGrid.Text =this.lstItems[this.LastCol].Text;
					this.lstItems[this.LastCol].Visible=false;
					break;
				// Escape hides the list and writes AnyData back, so the cell keeps the text it had
				// before the list opened.
				case Keys.Escape:
					this.lstItems[this.LastCol].Visible=false;
					this.flxGrid.Focus();
					this.flxGrid.Text =this.AnyData;
					break;
			}
		}
		private void Combo_Enter(object sender, System.EventArgs e)
		{
			try
			{
				// An empty saved value selects the first item; SelectedIndex 0 throws when the
				// list has no items, and the catch then warns and hides the list.
				if(this.AnyData.Length==0)
					this.lstItems[this.LastCol].SelectedIndex=0;
				else
					this.lstItems[this.LastCol].Text=this.AnyData;
			}
			catch
			{
				MessageBox.Show("You must add items to Combo box.","Entry Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.lstItems[this.LastCol].Visible=false;
			}
		}
		private void txtCell_Leave(object sender, System.EventArgs e)
		{
			// Losing focus commits the box's text through SetCellValue.
			this.SetCellValue();
		}

		private void Combo_Leave(object sender, System.EventArgs e)
		{
			// Losing focus commits the list's text through SetCellValue.
			this.SetCellValue();
		}

		private void MKGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Same layout as MKGrid_Resize, applied again on every paint.
			this.flxGrid.Width=this.Width-8;
			this.flxGrid.Height=this.Height-20;
			this.flxGrid.BringToFront();
			this.picAbout.Top=this.Height-this.picAbout.Height-4;
		}

		private void MKGrid_Resize(object sender, System.EventArgs e)
		{
			this.flxGrid.Width=this.Width-8;
			this.flxGrid.Height=this.Height-20;
			this.flxGrid.BringToFront();
			// picAbout is kept 4 pixels above the bottom edge of the control.
			this.picAbout.Top=this.Height-this.picAbout.Height-4;
		}

	}
}
