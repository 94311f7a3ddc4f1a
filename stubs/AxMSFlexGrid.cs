// Stand-in for the ActiveX MSFlexGrid (AxMSFlexGridLib), which needs COM and so can't run under
// Mono: a small working grid control written from MKGrid's calls, with only the members it uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxMSFlexGridLib
{
	public delegate void DMSFlexGridEvents_KeyDownEventHandler(object sender, DMSFlexGridEvents_KeyDownEvent e);
	public delegate void DMSFlexGridEvents_MouseDownEventHandler(object sender, DMSFlexGridEvents_MouseDownEvent e);

	public class DMSFlexGridEvents_KeyDownEvent
	{
		/// <summary>
		/// Only the key code is carried in this stub, whereas the ActiveX control's key-down event
		/// also gives the shift state.
		/// </summary>
		public short keyCode;

		public DMSFlexGridEvents_KeyDownEvent(short keyCode)
		{
			this.keyCode=keyCode;
		}
	}

	/// <summary>
	/// This stub carries no data, whereas the ActiveX control's mouse-down event gives the button,
	/// the shift state and the x and y position.
	/// </summary>
	public class DMSFlexGridEvents_MouseDownEvent
	{
	}

	/// <summary>
	/// Texts in Rows x Cols cells, the first FixedRows and FixedCols drawn grey and never scrolled.
	/// Sizes are in twips, 15 to the pixel, as the ActiveX control gives them.
	/// </summary>
	public class AxMSFlexGrid : Control, ISupportInitialize
	{
		private List<string[]> cells=new List<string[]>();
		private int cols=2, fixedRows=1, fixedCols=1, row=1, col=1, rowSel=1, colSel=1, topOff, leftOff;
		// Width 0 is the default width. Alignments are the AlignmentSettings values.
		private int[] widths=new int[2];
		private short[] colAlign=new short[2], fixedAlign=new short[2];
		private bool rightToLeft;
		private Point mouse;
		private VScrollBar vBar=new VScrollBar();
		private HScrollBar hBar=new HScrollBar();

		public event EventHandler ClickEvent;
		public event EventHandler LeaveCell;
		public event EventHandler Scroll;
		public event DMSFlexGridEvents_KeyDownEventHandler KeyDownEvent;
		public event DMSFlexGridEvents_MouseDownEventHandler MouseDownEvent;

		public AxMSFlexGrid()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.ResizeRedraw|ControlStyles.UserPaint,true);
			this.BackColor=SystemColors.Window;
			this.vBar.Dock=DockStyle.Right;
			this.hBar.Dock=DockStyle.Bottom;
			this.vBar.LargeChange=1;
			this.hBar.LargeChange=1;
			this.vBar.Scroll+=delegate(object sender, ScrollEventArgs e) { this.ScrollTo(e.NewValue,this.leftOff); };
			this.hBar.Scroll+=delegate(object sender, ScrollEventArgs e) { this.ScrollTo(this.topOff,e.NewValue); };
			this.Controls.Add(this.vBar);
			this.Controls.Add(this.hBar);
			this.Rows=2;
		}

		/// <summary>
		/// This stub only stores OcxState and never reads it, and BeginInit and EndInit below are
		/// empty; on AxHost they take part in setting up the ActiveX control.
		/// </summary>
		public AxHost.State OcxState { get; set; }
		/// <summary>
		/// This stub ignores the value, so a click on a fixed cell never selects a whole row or
		/// column, as the ActiveX control does when this is true.
		/// </summary>
		public bool AllowBigSelection { get; set; }

		public void BeginInit()
		{
		}
		public void EndInit()
		{
		}

		#region Cells
		public int Rows
		{
			get { return this.cells.Count; }
			set
			{
				while(this.cells.Count<value)
					this.cells.Add(new string[this.cols]);
				this.cells.RemoveRange(value,this.cells.Count-value);
				this.Fit();
			}
		}
		public int Cols
		{
			get { return this.cols; }
			set
			{
				this.cols=value;
				for(int r=0; r<this.cells.Count; ++r)
				{
					string[] texts=this.cells[r];
					Array.Resize(ref texts,value);
					this.cells[r]=texts;
				}
				Array.Resize(ref this.widths,value);
				Array.Resize(ref this.colAlign,value);
				Array.Resize(ref this.fixedAlign,value);
				this.Fit();
			}
		}
		public int FixedRows
		{
			get { return this.fixedRows; }
			set { this.fixedRows=value; this.Fit(); }
		}
		public int FixedCols
		{
			get { return this.fixedCols; }
			set { this.fixedCols=value; this.Fit(); }
		}
		public string get_TextMatrix(int row,int col)
		{
			return this.cells[row][col] ?? "";
		}
		public void set_TextMatrix(int row,int col,string value)
		{
			this.cells[row][col]=value;
			this.Invalidate();
		}
		public override string Text
		{
			get { return this.get_TextMatrix(this.row,this.col); }
			set { this.set_TextMatrix(this.row,this.col,value); }
		}
		public void RemoveItem(int row)
		{
			this.cells.RemoveAt(row);
			this.Fit();
		}
		#endregion

		#region Current cell
		public int Row
		{
			get { return this.row; }
			set { this.MoveTo(value,this.col); }
		}
		public int Col
		{
			get { return this.col; }
			set { this.MoveTo(this.row,value); }
		}
		public int RowSel
		{
			get { return this.rowSel; }
			// RowSel and ColSel are only stored, and this stub never draws a highlighted range,
			// unlike the ActiveX control.
			set { this.rowSel=value; }
		}
		public int ColSel
		{
			get { return this.colSel; }
			set { this.colSel=value; }
		}
		public int CellLeft
		{
			get { return this.CellRect(this.row,this.col).X*15; }
		}
		public int CellTop
		{
			get { return this.CellRect(this.row,this.col).Y*15; }
		}
		public int CellWidth
		{
			get { return this.CellRect(this.row,this.col).Width*15; }
		}
		public int CellHeight
		{
			get { return this.CellRect(this.row,this.col).Height*15; }
		}
		public int MouseRow
		{
			get { return this.Hit(this.mouse.Y,this.Rows,this.fixedRows,this.topOff,false); }
		}
		public int MouseCol
		{
			get { return this.Hit(this.rightToLeft ? this.ClientSize.Width-1-this.mouse.X : this.mouse.X,this.cols,this.fixedCols,this.leftOff,true); }
		}

		/// <summary>
		/// LeaveCell comes while the old cell is still current; the selection then shrinks to the new one.
		/// </summary>
		private void MoveTo(int r,int c)
		{
			if((r!=this.row || c!=this.col) && this.LeaveCell!=null)
				this.LeaveCell(this,EventArgs.Empty);
			this.row=this.rowSel=r;
			this.col=this.colSel=c;
			this.Invalidate();
		}
		#endregion

		#region Columns
		public void set_ColWidth(int index,int width)
		{
			this.widths[index]=width;
			this.Fit();
		}
		public void set_ColAlignment(int index,short value)
		{
			this.SetAlignment(this.colAlign,index,value);
		}
		public void set_FixedAlignment(int index,short value)
		{
			this.SetAlignment(this.fixedAlign,index,value);
		}
		private void SetAlignment(short[] alignments,int index,short value)
		{
			// Index -1 stands for every column.
			for(int c=0; c<alignments.Length; ++c)
				if(index<0 || c==index)
					alignments[c]=value;
			this.Invalidate();
		}
		/// <summary>
		/// Column 0 stands at the right edge and the columns run leftwards.
		/// </summary>
		public new bool RightToLeft
		{
			get { return this.rightToLeft; }
			set
			{
				this.rightToLeft=value;
				this.vBar.Dock=value ? DockStyle.Left : DockStyle.Right;
				this.Invalidate();
			}
		}
		#endregion

		#region Layout
		private int RowHeight
		{
			get { return this.Font.Height+4; }
		}
		private int Extent(int index,bool across)
		{
			if(!across)
				return this.RowHeight;
			// In this stub width 0 falls back to 960 twips, whereas in the ActiveX control a
			// column width of 0 hides the column.
			return (this.widths[index]>0 ? this.widths[index] : 960)/15;
		}
		/// <summary>
		/// Where row or column i starts, with the first off ones after the fixed ones scrolled away.
		/// </summary>
		private int Offset(int i,int fixedNum,int off,bool across)
		{
			int p=0;
			for(int k=0; k<i; ++k)
				if(k<fixedNum || k>=fixedNum+off)
					p+=this.Extent(k,across);
			return p;
		}
		private int Hit(int p,int count,int fixedNum,int off,bool across)
		{
			for(int k=0; k<count; ++k)
				if(k<fixedNum || k>=fixedNum+off)
				{
					if(p<this.Extent(k,across))
						return k;
					p-=this.Extent(k,across);
				}
			return -1;
		}
		private Rectangle CellRect(int r,int c)
		{
			int x=this.Offset(c,this.fixedCols,this.leftOff,true);
			int w=this.Extent(c,true);
			if(this.rightToLeft)
				x=this.ClientSize.Width-x-w;
			return new Rectangle(x,this.Offset(r,this.fixedRows,this.topOff,false),w,this.RowHeight);
		}
		/// <summary>
		/// Keeps the current cell and the first shown row and column inside the grid, raising no event.
		/// </summary>
		private void Fit()
		{
			this.row=Math.Min(this.row,this.Rows-1);
			this.rowSel=Math.Min(this.rowSel,this.Rows-1);
			this.col=Math.Min(this.col,this.cols-1);
			this.colSel=Math.Min(this.colSel,this.cols-1);
			this.vBar.Maximum=Math.Max(0,this.Rows-this.fixedRows-1);
			this.hBar.Maximum=Math.Max(0,this.cols-this.fixedCols-1);
			this.topOff=Math.Min(this.topOff,this.vBar.Maximum);
			this.leftOff=Math.Min(this.leftOff,this.hBar.Maximum);
			this.vBar.Value=this.topOff;
			this.hBar.Value=this.leftOff;
			this.vBar.Visible=this.Offset(this.Rows,0,0,false)>this.ClientSize.Height;
			this.hBar.Visible=this.Offset(this.cols,0,0,true)>this.ClientSize.Width;
			this.Invalidate();
		}
		private void ScrollTo(int top,int left)
		{
			if(top==this.topOff && left==this.leftOff)
				return ;
			this.topOff=top;
			this.leftOff=left;
			this.vBar.Value=top;
			this.hBar.Value=left;
			this.Invalidate();
			if(this.Scroll!=null)
				this.Scroll(this,EventArgs.Empty);
		}
		/// <summary>
		/// The first scrolled row or column that shows i whole within room pixels.
		/// </summary>
		private int InView(int i,int fixedNum,int off,bool across,int room)
		{
			if(i>=fixedNum && i<fixedNum+off)
				off=i-fixedNum;
			while(off<i-fixedNum && this.Offset(i+1,fixedNum,off,across)>room)
				++off;
			return off;
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Fit();
		}
		#endregion

		#region Mouse and keys
		protected override void OnMouseMove(MouseEventArgs e)
		{
			this.mouse=e.Location;
			base.OnMouseMove(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.mouse=e.Location;
			base.OnMouseDown(e);
			if(e.Button==MouseButtons.Left)
			{
				this.Focus();
				int r=this.MouseRow, c=this.MouseCol;
				if(r>=this.fixedRows && c>=this.fixedCols)
					this.MoveTo(r,c);
			}
			if(this.MouseDownEvent!=null)
				this.MouseDownEvent(this,new DMSFlexGridEvents_MouseDownEvent());
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if(this.ClickEvent!=null)
				this.ClickEvent(this,e);
		}
		protected override bool IsInputKey(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Enter: case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}
		/// <summary>
		/// Every key is handed on; the arrows then move among the non-fixed cells, Left and Right as
		/// they are seen.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if(this.KeyDownEvent!=null)
				this.KeyDownEvent(this,new DMSFlexGridEvents_KeyDownEvent((short)e.KeyCode));
			int r=this.row, c=this.col;
			int right=this.rightToLeft ? -1 : 1;
			switch(e.KeyCode)
			{
				case Keys.Up: --r; break;
				case Keys.Down: ++r; break;
				case Keys.Left: c-=right; break;
				case Keys.Right: c+=right; break;
				default: return ;
			}
			r=Math.Max(this.fixedRows,Math.Min(this.Rows-1,r));
			c=Math.Max(this.fixedCols,Math.Min(this.cols-1,c));
			this.MoveTo(r,c);
			this.ScrollTo(this.InView(r,this.fixedRows,this.topOff,false,this.ClientSize.Height-(this.hBar.Visible ? this.hBar.Height : 0)),
				this.InView(c,this.fixedCols,this.leftOff,true,this.ClientSize.Width-(this.vBar.Visible ? this.vBar.Width : 0)));
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g=e.Graphics;
			StringFormat format=new StringFormat(StringFormatFlags.NoWrap);
			format.LineAlignment=StringAlignment.Center;
			for(int r=0; r<this.Rows; ++r)
				for(int c=0; c<this.cols; ++c)
				{
					bool isFixed=r<this.fixedRows || c<this.fixedCols;
					if((r<this.fixedRows+this.topOff && r>=this.fixedRows) || (c<this.fixedCols+this.leftOff && c>=this.fixedCols))
						continue;
					Rectangle cell=this.CellRect(r,c);
					if(isFixed)
						g.FillRectangle(SystemBrushes.Control,cell);
					// Left, center and right are 0-2, 3-5 and 6-8; the general 9 draws as left.
					format.Alignment=(StringAlignment)((isFixed ? this.fixedAlign[c] : this.colAlign[c])/3%3);
					g.DrawString(this.get_TextMatrix(r,c),this.Font,SystemBrushes.WindowText,Rectangle.Inflate(cell,-2,0),format);
					g.DrawRectangle(SystemPens.ControlDark,cell.X,cell.Y,cell.Width-1,cell.Height-1);
				}
			ControlPaint.DrawFocusRectangle(g,Rectangle.Inflate(this.CellRect(this.row,this.col),-1,-1));
			format.Dispose();
		}
	}
}
