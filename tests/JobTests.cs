/*
 * Drives the TestKGrid forms and their MKGrid end to end under NUnit, reaching private fields and
 * protected handlers by reflection. A cell is clicked by sweeping simulated mouse moves until the
 * grid reports that cell, then sending down, up and click; keys go straight to OnKeyDown. Layout
 * is read back from the grid's twip properties divided by 15, and text placement by scanning a
 * rendered bitmap for dark pixels. Modal dialogs are caught by a timer that polls
 * Application.OpenForms while the blocking call runs, and TearDown disposes every form left open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MKFlexgrid;
using NUnit.Framework;

namespace TestKGrid.Tests
{
	/// <summary>
	/// The jobs of ../shared/jobs.md, through the forms as TestKGrid builds them and the grid's own
	/// mouse and key handling.
	/// </summary>
	[TestFixture]
	public class JobTests
	{
		const BindingFlags Members=BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic;

		static T Field<T>(object owner,string name)
		{
			// GetType() is the runtime type, so a private field declared in a base class is not
			// found; GetField then returns null and the call throws.
			return (T)owner.GetType().GetField(name,Members).GetValue(owner);
		}
		static void Call(object owner,string name,object args)
		{
			owner.GetType().GetMethod(name,Members).Invoke(owner,new object[] {args});
		}
		static void Press(Control owner,string name)
		{
			// A click takes the focus first, as the mouse does.
			Button button=Field<Button>(owner,name);
			button.Focus();
			button.PerformClick();
			Application.DoEvents();
		}
		static void Key(Control control,Keys key)
		{
			// The protected handler is invoked directly and no key message is sent, so IsInputKey
			// and the form's key preview are bypassed and only the control's own key-down handling
			// runs.
			Call(control,"OnKeyDown",new KeyEventArgs(key));
			Application.DoEvents();
		}
		static MKGrid Open<T>() where T : Form, new()
		{
			T form=new T();
			// Showing and activating the form creates real handles, so focus and visibility calls
			// inside it act as they do at run time.
			form.Show();
			form.Activate();
			Application.DoEvents();
			return Field<MKGrid>(form,"mkGrid1");
		}
		static TextBox Editor(MKGrid grid)
		{
			return Field<TextBox>(grid,"txtCell");
		}
		static ComboBox List(MKGrid grid,int col)
		{
			return Field<ComboBox[]>(grid,"lstItems")[col];
		}
		/// <summary>
		/// Presses and clicks the left button over cell (row, col), found by moving the pointer.
		/// </summary>
		static void ClickCell(MKGrid grid,int row,int col)
		{
			var flx=grid.flxGrid;
			// The pointer sweeps flxGrid in 3-pixel steps through the stub's stored mouse point,
			// so MouseRow and MouseCol do the lookup, including the right-to-left mirroring.
			for(int y=1; y<flx.Height; y+=3)
				for(int x=1; x<flx.Width; x+=3)
				{
					Call(flx,"OnMouseMove",new MouseEventArgs(MouseButtons.None,0,x,y,0));
					if(flx.MouseRow!=row || flx.MouseCol!=col)
						continue;
					// The first hit lies within 3 pixels of the cell's left and top edges, so the
					// press 3 pixels further on stays inside. For example, a cell from x 120 is
					// first hit at 120 to 122 and pressed at 123 to 125.
					var e=new MouseEventArgs(MouseButtons.Left,1,x+3,y+3,0);
					Call(flx,"OnMouseDown",e);
					Call(flx,"OnMouseUp",e);
					// Calling OnMouseDown and OnMouseUp directly raises no click, because the
					// click comes from the mouse-up message, so OnClick is called by hand.
					Call(flx,"OnClick",EventArgs.Empty);
					Application.DoEvents();
					return ;
				}
			Assert.Fail("cell not shown");
		}
		/// <summary>
		/// The current cell as the grid lays it out, in pixels within MKGrid.
		/// </summary>
		static Rectangle Cell(MKGrid grid)
		{
			var flx=grid.flxGrid;
			// For example, CellLeft 1800 twips is 1800/15 = 120 pixels, and with flx.Left at 4 the
			// cell starts at x 124 in MKGrid.
			return new Rectangle(flx.Left+flx.CellLeft/15,flx.Top+flx.CellTop/15,flx.CellWidth/15,flx.CellHeight/15);
		}
		/// <summary>
		/// Where the text drawn in cell (row, col) stands: -1 left, 0 centered, 1 right.
		/// </summary>
		static int Side(MKGrid grid,int row,int col)
		{
			grid.AnyRow=row;
			grid.AnyCol=col;
			Rectangle cell=Cell(grid);
			// This moves the rectangle back into flxGrid's own coordinates, since the bitmap below
			// is drawn from flxGrid alone.
			cell.Offset(-grid.flxGrid.Left,-grid.flxGrid.Top);
			int first=-1, last=-1;
			using(var image=new Bitmap(grid.flxGrid.Width,grid.flxGrid.Height))
			{
				grid.flxGrid.DrawToBitmap(image,new Rectangle(Point.Empty,image.Size));
				// A 3-pixel margin skips the cell's border line and the focus rectangle inset by
				// 1, so only text pixels darker than 0.5 brightness count.
				for(int x=cell.Left+3; x<cell.Right-3; ++x)
					for(int y=cell.Top+3; y<cell.Bottom-3; ++y)
						if(image.GetPixel(x,y).GetBrightness()<0.5f)
						{
							first=first<0 ? x : first;
							last=x;
						}
			}
			Assert.That(first,Is.GreaterThan(0),"no text drawn");
			// Left gap minus right gap. For example, in a cell spanning 0 to 99 with ink from 80
			// to 95, (80-0)-(99-95) = 76, so 1 (right) is returned; gaps within 5 pixels of each
			// other count as centered.
			int balance=(first-cell.Left)-(cell.Right-1-last);
			return Math.Abs(balance)<5 ? 0 : Math.Sign(balance);
		}
		/// <summary>
		/// Runs open, which shows a modal form; act gets that form, which is then closed.
		/// </summary>
		static Form Modal(Action open,Action<Form> act)
		{
			// Counting the forms before open lets a tick tell a newly shown dialog apart, and the
			// dialog is then taken as the last entry in OpenForms.
			int before=Application.OpenForms.Count;
			Form shown=null;
			Exception error=null;
			var timer=new Timer();
			timer.Interval=100;
			// The timer ticks inside the modal loop that open starts, so act runs while open is
			// still blocked, and closing the form lets open return.
			timer.Tick+=delegate
			{
				if(Application.OpenForms.Count<=before)
					return ;
				timer.Stop();
				shown=Application.OpenForms[Application.OpenForms.Count-1];
				try
				{
					act(shown);
				}
				catch(Exception e)
				{
					// The exception is kept and rethrown after open returns, because one thrown
					// from a tick would go through the message loop instead of reaching the test.
					error=e;
				}
				shown.Close();
			};
			timer.Start();
			open();
			timer.Dispose();
			if(error!=null)
				throw error;
			return shown;
		}
		static string Message(Action open)
		{
			string text=null;
			// The dialog's text is read from its private msgbox_text field, so the form shown must
			// have that field.
			Modal(open,delegate(Form box) { text=Field<string>(box,"msgbox_text"); });
			return text;
		}

		[TearDown]
		public void CloseForms()
		{
			// ToList copies the collection first, because disposing a form removes it from
			// Application.OpenForms while it is being enumerated.
			foreach(Form form in Application.OpenForms.Cast<Form>().ToList())
				form.Dispose();
		}

		[Test]
		public void Job01_StartChooseAndQuit()
		{
			var main=new Form1();
			var shown=new List<Form>();
			bool english=false, started=false, forced=false;
			Exception error=null;
			// The timer keeps ticking and Quit is clicked with no DoEvents after it: the quit that
			// it posts is read by Application.Run on the next message.
			var timer=new Timer();
			// Application.Run gives Form1 a real message loop. The first tick does all the work,
			// and later ticks return at once.
			timer.Tick+=delegate
			{
				if(started)
					return ;
				started=true;
				try
				{
					english=Field<RadioButton>(main,"Op1").Checked;
					shown.Add(Modal(delegate { Press(main,"btnOk"); },delegate {}));
					Field<RadioButton>(main,"Op2").Checked=true;
					shown.Add(Modal(delegate { Press(main,"btnOk"); },delegate {}));
					Field<Button>(main,"btnQuit").PerformClick();
				}
				catch(Exception e)
				{
					error=e;
				}
				// If Quit left Form1 up, it is closed by hand so that Application.Run returns and
				// the test fails on forced instead of hanging.
				if(!main.IsDisposed)
				{
					forced=true;
					main.Close();
				}
			};
			timer.Start();
			Application.Run(main);
			timer.Dispose();
			if(error!=null)
				throw error;
			Assert.IsTrue(english);
			Assert.IsInstanceOf<Form2>(shown[0]);
			Assert.IsInstanceOf<Form3>(shown[1]);
			Assert.IsTrue(shown[0].IsDisposed && shown[1].IsDisposed,"a closed dialog was not disposed");
			Assert.IsFalse(forced,"Quit left Form1 open");
		}

		[Test]
		public void Job02_EnglishForm()
		{
			MKGrid grid=Open<Form2>();
			Assert.AreEqual(5,grid.AllCols);
			Assert.AreEqual(0,grid.SolidCols);
			string[] headers={"Name","Age","Country","City","Phone"};
			// These are pixel widths, since Cell divides the twips by 15, and they are read on row
			// 1 of each column.
			int[] widths={120,50,110,110,100};
			for(int c=0; c<5; ++c)
			{
				Assert.AreEqual(headers[c],grid.getCellText(0,c));
				grid.AnyRow=1;
				grid.AnyCol=c;
				Assert.AreEqual(widths[c],Cell(grid).Width);
			}
			Assert.AreEqual(0,Side(grid,0,2),"header not centered");
			Assert.AreEqual(new bool[] {false,false,true,true,false,false},Field<bool[]>(grid,"CellCombo"));
			Assert.AreEqual(6,grid.ComboListCount(2));
			Assert.AreEqual(10,grid.ComboListCount(3));
		}

		[Test]
		public void Job03_ArabicFormRunsFromTheRight()
		{
			MKGrid grid=Open<Form3>();
			Assert.IsTrue(grid.RightDirection);
			Assert.AreEqual(1,grid.SolidCols);
			Assert.AreEqual("Név",grid.getCellText(0,0));
			Assert.AreEqual(10,grid.ComboListCount(3));
			grid.AnyRow=1;
			grid.AnyCol=0;
			Rectangle first=Cell(grid);
			// Right to left, column 0 should sit flush with the grid's right edge and column 1
			// should end where column 0 begins.
			Assert.AreEqual(grid.flxGrid.Right,first.Right);
			grid.AnyCol=1;
			Assert.AreEqual(first.Left,Cell(grid).Right);
			grid.setCellText(1,4,"ab");
			Assert.AreEqual(1,Side(grid,1,4),"text not on the right");
		}

		[Test]
		public void Job04_WriteCell()
		{
			MKGrid grid=Open<Form2>();
			Press(grid.Parent,"btnWriteCell");
			Assert.AreEqual("Visual Studio",grid.getCellText(1,0));
		}

		[Test]
		public void Job05_ReadCell()
		{
			MKGrid grid=Open<Form2>();
			grid.setCellText(1,4,"555");
			grid.AnyRow=1;
			grid.AnyCol=4;
			Assert.AreEqual("Row = 1 ,  Col = 4  ,  Data = 555",Message(delegate { Press(grid.Parent,"btnReadOne"); }));
		}

		[Test]
		public void Job06_ReadGridShowsTheGridAsItIs()
		{
			MKGrid grid=Open<Form2>();
			ListBox list=Field<ListBox>(grid.Parent,"lstAllData");
			grid.setCellText(1,0,"Bob");
			Press(grid.Parent,"btnReadAll");
			// Reading twice and still expecting five items checks that the list is refilled rather
			// than appended to.
			Press(grid.Parent,"btnReadAll");
			Assert.AreEqual(5,list.Items.Count);
			Assert.AreEqual("Cell (1, 0 )  =  Bob",list.Items[0]);
			Press(grid.Parent,"btnDelAll");
			Press(grid.Parent,"btnReadAll");
			Assert.AreEqual(5,list.Items.Count);
			Assert.AreEqual("Cell (1, 0 )  =  ",list.Items[0]);
		}

		[Test]
		public void Job07_DeleteRow()
		{
			MKGrid grid=Open<Form2>();
			grid.AllRows=4;
			for(int r=1; r<4; ++r)
				grid.setCellText(r,0,"row"+r);
			// Making row 2 current aims the delete at it, so "row3" moves up to index 2.
			ClickCell(grid,2,1);
			Press(grid.Parent,"btnDelRow");
			Assert.AreEqual(3,grid.AllRows);
			Assert.AreEqual("row3",grid.getCellText(2,0));
		}

		[Test]
		public void DeleteRow_KeepsTheLastRowAndBlanksAnOnlyDataRow()
		{
			MKGrid grid=Open<Form2>();
			grid.AllRows=3;
			grid.setCellText(2,0,"last");
			ClickCell(grid,2,1);
			Press(grid.Parent,"btnDelRow");
			Assert.AreEqual(3,grid.AllRows);
			grid.AllRows=2;
			grid.setCellText(1,0,"only");
			Press(grid.Parent,"btnDelRow");
			Assert.AreEqual(2,grid.AllRows);
			Assert.AreEqual("",grid.getCellText(1,0));
		}

		[Test]
		public void Job08_DeleteAll()
		{
			MKGrid grid=Open<Form2>();
			grid.AllRows=4;
			grid.setCellText(1,0,"Bob");
			grid.setCellText(3,4,"555");
			// Moving the current cell to (3, 4) first lets the test see DelAll put it back at (1,
			// 1).
			ClickCell(grid,3,4);
			Press(grid.Parent,"btnDelAll");
			Assert.AreEqual(2,grid.AllRows);
			Assert.AreEqual("Name",grid.getCellText(0,0));
			Assert.AreEqual("",grid.getCellText(1,0));
			Assert.AreEqual(1,grid.AnyRow);
			Assert.AreEqual(1,grid.AnyCol);
		}

		[Test]
		public void Job09_ExitReturnsToForm1()
		{
			var main=new Form1();
			main.Show();
			bool closed=false;
			Modal(delegate { Press(main,"btnOk"); },delegate(Form english)
			{
				Press(english,"btnExit");
				closed=!english.Visible;
			});
			Assert.IsTrue(closed);
			Assert.IsTrue(main.Visible);
		}

		[Test]
		public void Job10_TextEdit()
		{
			MKGrid grid=Open<Form2>();
			TextBox editor=Editor(grid);
			grid.setCellText(1,0,"Bob");
			ClickCell(grid,1,0);
			Assert.IsTrue(editor.Visible);
			Assert.AreEqual(Cell(grid).Location,editor.Location);
			Assert.AreEqual(Cell(grid).Width,editor.Width);
			Assert.AreEqual("Bob",editor.SelectedText);
			editor.SelectedText="Ann";
			Key(editor,Keys.Enter);
			Assert.IsFalse(editor.Visible);
			Assert.AreEqual("Ann",grid.getCellText(1,0));
			// Enter sent to the grid itself is expected to reopen the editor on the same cell,
			// showing the stored text.
			Key(grid.flxGrid,Keys.Enter);
			Assert.IsTrue(editor.Visible);
			Assert.AreEqual("Ann",editor.Text);
		}

		[Test]
		public void TextEdit_EscapeKeepsTheTextAndArrowsStayInTheDataRows()
		{
			MKGrid grid=Open<Form2>();
			TextBox editor=Editor(grid);
			grid.AllRows=3;
			grid.setCellText(1,1,"old");
			ClickCell(grid,1,1);
			editor.Text="new";
			Key(editor,Keys.Escape);
			Assert.IsFalse(editor.Visible);
			Assert.AreEqual("old",grid.getCellText(1,1));
			ClickCell(grid,1,1);
			editor.Text="up";
			// Up in row 1 should not reach the fixed header row, and the typed text is still
			// stored.
			Key(editor,Keys.Up);
			Assert.AreEqual(1,grid.AnyRow);
			Assert.AreEqual("up",grid.getCellText(1,1));
			ClickCell(grid,2,1);
			editor.Text="down";
			// Down on the last row, 2, should neither move nor add a row.
			Key(editor,Keys.Down);
			Assert.AreEqual(2,grid.AnyRow);
			Assert.AreEqual(3,grid.AllRows);
			Assert.AreEqual("down",grid.getCellText(2,1));
			ClickCell(grid,2,1);
			editor.Text="moved";
			// Up moves to row 1, but the text typed in row 2 is stored in row 2.
			Key(editor,Keys.Up);
			Assert.AreEqual(1,grid.AnyRow);
			Assert.AreEqual("moved",grid.getCellText(2,1));
		}

		[Test]
		public void Job11_DropDownEdit()
		{
			MKGrid grid=Open<Form2>();
			ComboBox countries=List(grid,2);
			ClickCell(grid,1,2);
			Assert.IsTrue(countries.Visible);
			Assert.AreEqual(Cell(grid).Location,countries.Location);
			Assert.AreEqual("Egypt",countries.Text);
			countries.SelectedIndex=3;
			Key(countries,Keys.Enter);
			Assert.IsFalse(countries.Visible);
			Assert.AreEqual("Italy",grid.getCellText(1,2));
			ClickCell(grid,1,2);
			Assert.AreEqual("Italy",countries.Text);
			countries.SelectedIndex=1;
			// Clicking another cell while the list is open commits the list's choice, here index
			// 1.
			ClickCell(grid,1,4);
			Assert.AreEqual("France",grid.getCellText(1,2));
		}

		[Test]
		public void DropDown_EscapeKeepsTheTextAndAnEmptyListWarns()
		{
			MKGrid grid=Open<Form2>();
			ComboBox countries=List(grid,2);
			grid.setCellText(1,2,"U. K.");
			ClickCell(grid,1,2);
			countries.SelectedIndex=0;
			Key(countries,Keys.Escape);
			Assert.IsFalse(countries.Visible);
			Assert.AreEqual("U. K.",grid.getCellText(1,2));
			// Column 1 becomes a drop-down with no items, so clicking it should bring up the
			// warning and open no list.
			grid.CellType(1,true);
			Assert.AreEqual("You must add items to Combo box.",Message(delegate { ClickCell(grid,1,1); }));
			Assert.IsFalse(List(grid,1).Visible);
		}

		[Test]
		public void Job12_LeavingTheLastRowAddsARow()
		{
			MKGrid grid=Open<Form2>();
			ClickCell(grid,1,0);
			Editor(grid).Text="Bob";
			// Leaving the edited cell in row 1, the last row, stores the text and adds a row,
			// while moving within the new last row without typing adds none.
			ClickCell(grid,1,1);
			Assert.AreEqual("Bob",grid.getCellText(1,0));
			Assert.AreEqual(3,grid.AllRows);
			ClickCell(grid,2,1);
			Assert.AreEqual(3,grid.AllRows);
		}

		[Test]
		public void Job13_ScrollDropsTheOpenEdit()
		{
			MKGrid grid=Open<Form2>();
			grid.AllRows=30;
			VScrollBar bar=grid.flxGrid.Controls.OfType<VScrollBar>().Single();
			Assert.IsTrue(bar.Visible);
			grid.setCellText(1,0,"Bob");
			ClickCell(grid,1,0);
			Editor(grid).Text="Ann";
			// OnScroll is invoked with new value 1, so the stub's handler runs ScrollTo, moves
			// topOff and raises Scroll, as a click on the bar's arrow would.
			Call(bar,"OnScroll",new ScrollEventArgs(ScrollEventType.SmallIncrement,0,1));
			Application.DoEvents();
			Assert.IsFalse(Editor(grid).Visible);
			Assert.AreEqual("Bob",grid.getCellText(1,0));
		}

		[Test]
		public void Job14_LayoutFollowsTheSize()
		{
			MKGrid grid=Open<Form2>();
			grid.Size=new Size(400,300);
			Application.DoEvents();
			// At 400x300 the grid should stand at top 4, 392 wide (400 less 4 on each side) and
			// 280 high, with picAbout at 283.
			Assert.AreEqual(4,grid.flxGrid.Top);
			Assert.AreEqual(new Size(392,280),grid.flxGrid.Size);
			PictureBox about=Field<PictureBox>(grid,"picAbout");
			Assert.AreEqual(283,about.Top);
			Assert.AreEqual(new Size(294,13),about.Size);
		}

		[Test]
		public void Job15_AlignmentsAreMirroredRightToLeft()
		{
			MKGrid grid=Open<Form2>();
			grid.setCellText(1,4,"ab");
			grid.ColAlignRight(4);
			Assert.AreEqual(1,Side(grid,1,4));
			// Once RightDirection is set, a right alignment should draw on the left as seen, for
			// both data and header cells.
			grid.RightDirection=true;
			grid.ColAlignRight(4);
			grid.FixedAlignRight(4);
			Assert.AreEqual(-1,Side(grid,1,4));
			Assert.AreEqual(-1,Side(grid,0,4));
		}
	}
}
