// Stand-in for the document library that the four example programs import, written from their calls:
// the control that shows a document, with the elements' mouse events and their editor buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mocosh.Documents.Design;

namespace Mocosh.Documents
{
	/// <summary>
	/// Shows a document's pages one under another on a grey ground at 96 dpi. ReadOnly false adds the
	/// design borders, the elements' mouse events and the editor buttons.
	/// </summary>
	public class DocViewer : ScrollableControl
	{
		const int Gap = 10;
		Document document;
		EditorsProvider editorsProvider;
		bool readOnly = true;
		List<Page> pages = new List<Page>();
		readonly List<Button> buttons = new List<Button>();
		RectElement hover;

		public DocViewer()
		{
			AutoScroll = true;
			BackColor = Color.Gray;
			DoubleBuffered = true;
			Document.Updated += DocumentUpdated;
		}

		public Document Document
		{
			get { return document; }
			set
			{
				document = value;
				hover = null;
				Relayout();
			}
		}

		public EditorsProvider EditorsProvider
		{
			get { return editorsProvider; }
			set
			{
				editorsProvider = value;
				Relayout();
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				readOnly = value;
				Relayout();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Document.Updated -= DocumentUpdated;
			base.Dispose(disposing);
		}

		void DocumentUpdated(object sender, EventArgs e)
		{
			Relayout();
		}

		/// <summary>
		/// Lays the document out again, sets the scrolling size, puts the editor buttons beside their
		/// elements and repaints.
		/// </summary>
		void Relayout()
		{
			pages = document == null ? new List<Page>() : document.Pages;
			Size size = new Size(0, Gap);
			foreach (Page page in pages)
				size = new Size(Math.Max(size.Width, Pixels(page.Size.Width) + 2 * Gap), size.Height + Pixels(page.Size.Height) + Gap);
			AutoScrollMinSize = size;
			foreach (Button button in buttons)
				Controls.Remove(button);
			buttons.Clear();
			if (!readOnly && editorsProvider != null)
				AddEditorButtons();
			Invalidate();
		}

		static int Pixels(float points)
		{
			return (int)Math.Round(points * 96 / 72);
		}

		/// <summary>
		/// A rectangle of a page, from points on the page to pixels on this control.
		/// </summary>
		Rectangle ToClient(int pageIndex, RectangleF bounds)
		{
			int y = Gap + AutoScrollPosition.Y;
			for (int i = 0; i < pageIndex; i++)
				y += Pixels(pages[i].Size.Height) + Gap;
			return new Rectangle(Gap + AutoScrollPosition.X + Pixels(bounds.X), y + Pixels(bounds.Y), Pixels(bounds.Width), Pixels(bounds.Height));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics graphics = e.Graphics;
			for (int i = 0; i < pages.Count; i++)
			{
				Rectangle page = ToClient(i, new RectangleF(PointF.Empty, pages[i].Size));
				GdiCanvas canvas = new GdiCanvas(graphics, page.X, page.Y, false);
				graphics.FillRectangle(Brushes.White, new RectangleF(PointF.Empty, pages[i].Size));
				pages[i].Draw(canvas);
				if (!readOnly)
					foreach (RectElement element in pages[i].Items)
						if (!element.DesignBorderColor.IsEmpty)
							using (Pen pen = new Pen(element.DesignBorderColor, 0))
								graphics.DrawRectangle(pen, element.Bounds.X, element.Bounds.Y, element.Bounds.Width, element.Bounds.Height);
			}
		}

		RectElement ElementAt(Point point)
		{
			for (int i = 0; i < pages.Count; i++)
				for (int j = pages[i].Items.Count - 1; j >= 0; j--)
					if (ToClient(i, pages[i].Items[j].Bounds).Contains(point))
						return pages[i].Items[j];
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			RectElement element = readOnly ? hover : ElementAt(e.Location);
			if (element == hover)
				return;
			if (hover != null)
				hover.OnMouseLeave();
			hover = element;
			if (hover != null)
				hover.OnMouseEnter();
			Invalidate();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			RectElement element = readOnly ? null : ElementAt(e.Location);
			if (element == null)
				return;
			element.OnClick();
			Invalidate();
		}

		/// <summary>
		/// One button per action beside each element whose EditorId names an editor: right of it, or
		/// left of it with EditorButtonLocation.Left.
		/// </summary>
		void AddEditorButtons()
		{
			for (int i = 0; i < pages.Count; i++)
				foreach (RectElement element in pages[i].Items)
				{
					ElementEditor editor = editorsProvider.ElementEditors.Find(delegate(ElementEditor e) { return e.Name == element.EditorId; });
					if (editor == null)
						continue;
					Rectangle bounds = ToClient(i, element.Bounds);
					int right = bounds.Right, left = bounds.Left;
					foreach (EditorControlAction action in editor.Actions)
					{
						EditorButton editorButton = action.Button;
						Button button = new Button();
						button.FlatStyle = FlatStyle.Flat;
						button.BackColor = editorButton.Style.BackColor;
						button.Size = new Size(Pixels(Document.Points(editorButton.Unit, editorButton.Width)), Pixels(Document.Points(editorButton.Unit, editorButton.Height)));
						int margin = Pixels(Document.Points(editorButton.Unit, editorButton.MarginX));
						if (editorButton.ButtonLocation == EditorButtonLocation.Left)
						{
							left -= margin + button.Width;
							button.Location = new Point(left, bounds.Top);
						}
						else
						{
							button.Location = new Point(right + margin, bounds.Top);
							right += margin + button.Width;
						}
						button.Click += delegate { ShowEditor(action, element, bounds); };
						buttons.Add(button);
						Controls.Add(button);
					}
				}
		}

		/// <summary>
		/// Shows the action's editor control beside the element; its OK or Cancel hides it again.
		/// </summary>
		void ShowEditor(EditorControlAction action, RectElement element, Rectangle bounds)
		{
			Control control = (Control)Activator.CreateInstance(action.ControlType);
			EditorControlEventArgs args = new EditorControlEventArgs(element, control);
			action.OnBeforeShowControl(args);
			int margin = Pixels(Document.Points(DocumentUnit.Document, action.MarginY));
			if (action.EditorControlPosition == EditorControlPosition.Above)
				control.Location = new Point(Math.Max(0, bounds.Left), Math.Max(0, bounds.Top - margin - control.Height));
			else
				control.Location = new Point(Math.Max(0, bounds.Left - control.Width), bounds.Top + margin);
			foreach (Control child in control.Controls)
			{
				Button button = child as Button;
				if (button != null)
					button.Click += delegate
					{
						Controls.Remove(control);
						args.DialogResult = button.DialogResult;
						action.OnAfterHideControl(args);
					};
			}
			Controls.Add(control);
			control.BringToFront();
			control.Focus();
		}
	}
}
