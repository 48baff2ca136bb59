/*
 * Builds a small two-field document, shows it in a DocViewer, and attaches pop-up editors to its
 * fields. CreateDocument runs from Form1_Load and tags each text element with an EditorId.
 * btnCreateEditors_Click then builds an EditorsProvider whose ElementEditors carry the same ids,
 * each with one action that opens an edit control. Each action has a pair of handlers. The
 * BeforeShowControl handler copies the element's value into the control, and the AfterHideControl
 * handler copies it back only when the dialog result is OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mocosh.Documents;
using Mocosh.Documents.Design;

namespace EditorControl_Example
{
	/// <summary>
	/// Zusammenfassung für Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private Mocosh.Documents.DocViewer docViewer1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCreateEditors;
		private Mocosh.Documents.Design.EditorButtonStyleList editorButtonStyleList1;
		private System.Windows.Forms.Button btnShowEditors;
		private System.Windows.Forms.Button btnHideEditors;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed, and only on explicit disposal; the base
			// class is called in every case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			CreateDocument();
		}

		/// <summary>
		/// Builds the hierarchy Document, then Section, then DocRegion, then rectangle elements,
		/// with every level in millimetres.
		/// </summary>
		private void CreateDocument() 
		{
			Document doc;
			Section sec;
			DocRegion reg;

			Border textBorder;

			TextRectElement textRect1;
			TextRectElement textRect2;

			doc = new Document();
			sec = new Section(DocumentUnit.Millimeter);
			doc.Sections.Add( sec );
			reg = new DocRegion(DocumentUnit.Millimeter);
			sec.Regions.Add( reg );

			// One Border instance is shared by all four sides of textRect1.
			textBorder = new Border(Color.Black, 0.25f);

			// Placed at x 0, y 0 and 60 wide. The EditorId "TextEditor" must equal the name given
			// to the matching ElementEditor in btnCreateEditors_Click.
			textRect1 = new TextRectElement("Editing Text",DocumentUnit.Millimeter, 0, 0, 60, new Font("Times New Roman", 12, GraphicsUnit.Point));
			textRect1.EditorId = "TextEditor";
			textRect1.DesignBorderColor = Color.Red;
			textRect1.LeftBorder = textBorder;
			textRect1.BottomBorder = textBorder;
			textRect1.RightBorder = textBorder;
			textRect1.TopBorder = textBorder;
			reg.RectElements.Add( textRect1 );

			// Shows today's date in short date format, 120 from the left edge and 40 wide.
			textRect2 = new TextRectElement(DateTime.Today.ToString("d"), DocumentUnit.Millimeter, 120, 0, 40, new Font("Times New Roman", 12, GraphicsUnit.Point));
			// Keeps the date as a DateTime, so changeDate_BeforeShowControl reads it without
			// parsing the displayed text.
			textRect2.Parameters.Add( new SimpleParameter("Date", DateTime.Today) );
			textRect2.EditorId = "DateEditor";
			textRect2.DesignBorderColor = Color.Red;
			reg.RectElements.Add( textRect2 );

			docViewer1.Document = doc;
		}

		/// <summary>
		/// Each ElementEditor name matches an element's EditorId. Clicking again builds a new
		/// provider and assigns it in place of the old one.
		/// </summary>
		private void btnCreateEditors_Click(object sender, System.EventArgs e)
		{
			EditorsProvider         editorsProvider;
			ElementEditor           textEditor;
			EditorControlAction     changeTextAction;
			EditorButton            textButton;

			ElementEditor           dateEditor;
			EditorControlAction     changeDateAction;
			EditorButton            dateButton;

			editorsProvider = new EditorsProvider();

			textEditor = new ElementEditor("TextEditor");
			changeTextAction = new EditorControlAction(typeof(TextEditControl));
			changeTextAction.BeforeShowControl += new EditorControlEventHandler(this.changeTextAction_BeforeShowControl);
			changeTextAction.AfterHideControl += new EditorControlEventHandler(this.changeTextAction_AfterHideControl);
			changeTextAction.EditorControlPosition = EditorControlPosition.OutsideLeft;
			changeTextAction.MarginY = 1;
			textButton = new EditorButton(DocumentUnit.Millimeter);
			textButton.Width = 4;
			textButton.Height = 4;
			textButton.MarginX = 1;
			// Together with the ButtonStyles[1] lookup below, this requires editorButtonStyleList1
			// to hold at least two styles.
			textButton.Style = editorButtonStyleList1.ButtonStyles[0];
			changeTextAction.Button = textButton;
			textEditor.Actions.Add( changeTextAction );
			editorsProvider.ElementEditors.Add(textEditor);

			dateEditor = new ElementEditor("DateEditor");
			changeDateAction = new EditorControlAction(typeof(DateEditControl));
			changeDateAction.BeforeShowControl += new EditorControlEventHandler(this.changeDate_BeforeShowControl);
			changeDateAction.AfterHideControl += new EditorControlEventHandler(this.changeDate_AfterHideControl);
			changeDateAction.EditorControlPosition = EditorControlPosition.Above;
			changeDateAction.MarginY = 0.5f;
			dateButton = new EditorButton(DocumentUnit.Millimeter);
			dateButton.Width = 4;
			dateButton.Height = 4;
			dateButton.MarginX = 1;
			dateButton.ButtonLocation = EditorButtonLocation.Left;
			dateButton.Style = editorButtonStyleList1.ButtonStyles[1];
			changeDateAction.Button = dateButton;
			dateEditor.Actions.Add( changeDateAction );
			editorsProvider.ElementEditors.Add(dateEditor);

			docViewer1.EditorsProvider = editorsProvider;
			// Editing is switched on right away; the buttons below only toggle ReadOnly.
			docViewer1.ReadOnly = false;
		}

		private void btnShowEditors_Click(object sender, System.EventArgs e)
		{
			docViewer1.ReadOnly = false;
		}

		private void btnHideEditors_Click(object sender, System.EventArgs e)
		{
			docViewer1.ReadOnly = true;
		}

		/// <summary>
		/// The casts rely on this handler being attached only to the action created with
		/// typeof(TextEditControl), whose elements are TextRectElements.
		/// </summary>
		private void changeTextAction_BeforeShowControl(object sender, EditorControlEventArgs e)
		{
			TextRectElement textRect;
			TextEditControl changeTextCtrl;

			textRect = (TextRectElement)e.Element;
			changeTextCtrl = (TextEditControl)e.EditorControl;

			// Copy Value from Element to Controlinput
			changeTextCtrl.InputText = textRect.Text;
		}

		/// <summary>
		/// Any result other than OK leaves the element untouched.
		/// </summary>
		private void changeTextAction_AfterHideControl(object sender, EditorControlEventArgs e)
		{
			TextRectElement textRect;
			TextEditControl changeTextCtrl;

			// DialogResult OK?
			if (e.DialogResult == DialogResult.OK)
			{
				textRect = (TextRectElement)e.Element;
				changeTextCtrl = (TextEditControl)e.EditorControl;

				// Copy Value from Controlinput to Element
				textRect.Text = changeTextCtrl.InputText;

				// Update Element
				textRect.DesignBorderColor = Color.Blue;
				textRect.Update();
			}
		}

		private void changeDate_BeforeShowControl(object sender, EditorControlEventArgs e)
		{
			TextRectElement textRect;
			DateEditControl changeDateCtrl;

			textRect = (TextRectElement)e.Element;
			changeDateCtrl = (DateEditControl)e.EditorControl;

			// Copy Value from Element to Controlinput
			changeDateCtrl.Value = (DateTime)textRect.Parameters["Date"].Value;
		}

		private void changeDate_AfterHideControl(object sender, EditorControlEventArgs e)
		{
			TextRectElement textRect;
			DateEditControl changeDateCtrl;

			// DialogResult OK?
			if (e.DialogResult == DialogResult.OK)
			{
				textRect = (TextRectElement)e.Element;
				changeDateCtrl = (DateEditControl)e.EditorControl;

				// Copy Value from Controlinput to Element
				textRect.Text = changeDateCtrl.Value.ToString("d");
				textRect.Parameters["Date"].Value = changeDateCtrl.Value;

				// Update Element
				textRect.DesignBorderColor = Color.Blue;
				textRect.Update();
			}
		}
	}
}
