// Stand-in for the document library that the four example programs import, written from their calls:
// the element editors that a viewer offers with ReadOnly false, their buttons and editor controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mocosh.Documents.Design
{
	/// <summary>
	/// The editors that a viewer offers; an element's EditorId names one of them.
	/// </summary>
	public class EditorsProvider
	{
		public List<ElementEditor> ElementEditors { get; } = new List<ElementEditor>();
	}

	public class ElementEditor
	{
		public ElementEditor(string name)
		{
			Name = name;
		}

		internal string Name { get; private set; }
		public List<EditorControlAction> Actions { get; } = new List<EditorControlAction>();
	}

	public delegate void EditorControlEventHandler(object sender, EditorControlEventArgs e);

	public class EditorControlEventArgs : EventArgs
	{
		internal EditorControlEventArgs(RectElement element, Control editorControl)
		{
			Element = element;
			EditorControl = editorControl;
		}

		public RectElement Element { get; private set; }
		public Control EditorControl { get; private set; }

		/// <summary>
		/// OK or Cancel, after the control is hidden.
		/// </summary>
		public DialogResult DialogResult { get; internal set; }
	}

	public enum EditorControlPosition
	{
		OutsideLeft,
		Above
	}

	public enum EditorButtonLocation
	{
		Right,
		Left
	}

	/// <summary>
	/// A button beside the element that shows an editor control of ControlType.
	/// </summary>
	public class EditorControlAction
	{
		public EditorControlAction(Type controlType)
		{
			ControlType = controlType;
		}

		internal Type ControlType { get; private set; }
		public EditorControlPosition EditorControlPosition { get; set; }

		/// <summary>
		/// The space between the element and the control, in Document units.
		/// </summary>
		public float MarginY { get; set; }
		public EditorButton Button { get; set; }

		public event EditorControlEventHandler BeforeShowControl;
		public event EditorControlEventHandler AfterHideControl;

		internal void OnBeforeShowControl(EditorControlEventArgs e)
		{
			if (BeforeShowControl != null)
				BeforeShowControl(this, e);
		}

		internal void OnAfterHideControl(EditorControlEventArgs e)
		{
			if (AfterHideControl != null)
				AfterHideControl(this, e);
		}
	}

	/// <summary>
	/// An editor button's size and margin in its unit, its place and its look.
	/// </summary>
	public class EditorButton
	{
		public EditorButton(DocumentUnit unit)
		{
			Unit = unit;
		}

		internal DocumentUnit Unit { get; private set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float MarginX { get; set; }
		public EditorButtonLocation ButtonLocation { get; set; }
		public EditorButtonStyle Style { get; set; }
	}

	/// <summary>
	/// The look of an editor button: its colour.
	/// </summary>
	public class EditorButtonStyle
	{
		public Color BackColor { get; set; }
	}

	/// <summary>
	/// The button styles that a form's designer fills.
	/// </summary>
	public class EditorButtonStyleList : Component
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<EditorButtonStyle> ButtonStyles { get; } = new List<EditorButtonStyle>();
	}

	/// <summary>
	/// A text box with OK and Cancel.
	/// </summary>
	public class TextEditControl : UserControl
	{
		readonly TextBox textBox = new TextBox();

		public TextEditControl()
		{
			EditorControls.Build(this, textBox);
		}

		public string InputText
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}
	}

	/// <summary>
	/// A date picker with OK and Cancel.
	/// </summary>
	public class DateEditControl : UserControl
	{
		readonly DateTimePicker picker = new DateTimePicker();

		public DateEditControl()
		{
			picker.Format = DateTimePickerFormat.Short;
			EditorControls.Build(this, picker);
		}

		public DateTime Value
		{
			get { return picker.Value; }
			set { picker.Value = value; }
		}
	}

	internal static class EditorControls
	{
		/// <summary>
		/// Puts the input over an OK and a Cancel button, whose DialogResult the viewer hands on when
		/// it hides the control.
		/// </summary>
		internal static void Build(UserControl control, Control input)
		{
			control.BorderStyle = BorderStyle.FixedSingle;
			control.BackColor = SystemColors.Control;
			control.Size = new Size(200, 62);
			input.SetBounds(6, 6, 186, 23);
			control.Controls.Add(input);
			string[] texts = { "OK", "Cancel" };
			for (int i = 0; i < 2; i++)
			{
				Button button = new Button();
				button.Text = texts[i];
				button.DialogResult = i == 0 ? DialogResult.OK : DialogResult.Cancel;
				button.SetBounds(36 + 80 * i, 33, 75, 23);
				control.Controls.Add(button);
			}
		}
	}
}
