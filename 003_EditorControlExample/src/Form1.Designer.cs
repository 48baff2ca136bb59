namespace EditorControl_Example
{
	partial class Form1
	{
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			Mocosh.Documents.Design.EditorButtonStyle editorButtonStyle1 = new Mocosh.Documents.Design.EditorButtonStyle();
			Mocosh.Documents.Design.EditorButtonStyle editorButtonStyle2 = new Mocosh.Documents.Design.EditorButtonStyle();
			this.docViewer1 = new Mocosh.Documents.DocViewer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnHideEditors = new System.Windows.Forms.Button();
			this.btnShowEditors = new System.Windows.Forms.Button();
			this.btnCreateEditors = new System.Windows.Forms.Button();
			this.editorButtonStyleList1 = new Mocosh.Documents.Design.EditorButtonStyleList();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// docViewer1
			// 
			this.docViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docViewer1.Document = null;
			this.docViewer1.EditorsProvider = null;
			this.docViewer1.Location = new System.Drawing.Point(0, 40);
			this.docViewer1.Name = "docViewer1";
			this.docViewer1.ReadOnly = true;
			this.docViewer1.Size = new System.Drawing.Size(688, 390);
			this.docViewer1.TabIndex = 1;
			this.docViewer1.Text = "docViewer1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnHideEditors);
			this.panel1.Controls.Add(this.btnShowEditors);
			this.panel1.Controls.Add(this.btnCreateEditors);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 40);
			this.panel1.TabIndex = 0;
			// 
			// btnHideEditors
			// 
			this.btnHideEditors.Location = new System.Drawing.Point(264, 8);
			this.btnHideEditors.Name = "btnHideEditors";
			this.btnHideEditors.Size = new System.Drawing.Size(120, 23);
			this.btnHideEditors.TabIndex = 2;
			this.btnHideEditors.Text = "Hide Editors";
			this.btnHideEditors.Click += new System.EventHandler(this.btnHideEditors_Click);
			// 
			// btnShowEditors
			// 
			this.btnShowEditors.Location = new System.Drawing.Point(136, 8);
			this.btnShowEditors.Name = "btnShowEditors";
			this.btnShowEditors.Size = new System.Drawing.Size(120, 23);
			this.btnShowEditors.TabIndex = 1;
			this.btnShowEditors.Text = "Show Editors";
			this.btnShowEditors.Click += new System.EventHandler(this.btnShowEditors_Click);
			// 
			// btnCreateEditors
			// 
			this.btnCreateEditors.Location = new System.Drawing.Point(8, 8);
			this.btnCreateEditors.Name = "btnCreateEditors";
			this.btnCreateEditors.Size = new System.Drawing.Size(120, 23);
			this.btnCreateEditors.TabIndex = 0;
			this.btnCreateEditors.Text = "Create Editors";
			this.btnCreateEditors.Click += new System.EventHandler(this.btnCreateEditors_Click);
			// 
			// editorButtonStyleList1
			// 
			editorButtonStyle1.BackColor = System.Drawing.Color.Gold;
			editorButtonStyle2.BackColor = System.Drawing.Color.LightSkyBlue;
			this.editorButtonStyleList1.ButtonStyles.Add(editorButtonStyle1);
			this.editorButtonStyleList1.ButtonStyles.Add(editorButtonStyle2);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 430);
			this.Controls.Add(this.docViewer1);
			this.Controls.Add(this.panel1);
			this.Name = "Form1";
			this.Text = "EditorControl Example";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
