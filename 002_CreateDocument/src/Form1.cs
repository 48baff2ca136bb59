using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using Mocosh.Documents;

namespace CreateDocument
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private Mocosh.Documents.DocViewer docViewer1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Button btnChangeText;
		private System.Windows.Forms.Button btnAddTable;
		private System.Windows.Forms.Button btnFillTable;
		private System.Windows.Forms.Button btnAddImage;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnConvertHTML;
        private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Button btnConvertPDF;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
            this.docViewer1 = new Mocosh.Documents.DocViewer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnConvertHTML = new System.Windows.Forms.Button();
            this.btnAddImage = new System.Windows.Forms.Button();
            this.btnFillTable = new System.Windows.Forms.Button();
            this.btnAddTable = new System.Windows.Forms.Button();
            this.btnChangeText = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.btnConvertPDF = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // docViewer1
            // 
            this.docViewer1.Document = null;
            this.docViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docViewer1.EditorsProvider = null;
            this.docViewer1.Location = new System.Drawing.Point(0, 40);
            this.docViewer1.Name = "docViewer1";
            this.docViewer1.ReadOnly = true;
            this.docViewer1.Size = new System.Drawing.Size(848, 350);
            this.docViewer1.TabIndex = 0;
            this.docViewer1.Text = "docViewer1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnConvertPDF);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnConvertHTML);
            this.panel1.Controls.Add(this.btnAddImage);
            this.panel1.Controls.Add(this.btnFillTable);
            this.panel1.Controls.Add(this.btnAddTable);
            this.panel1.Controls.Add(this.btnChangeText);
            this.panel1.Controls.Add(this.btnCreate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(848, 40);
            this.panel1.TabIndex = 1;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(528, 8);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "6. Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnConvertHTML
            // 
            this.btnConvertHTML.Location = new System.Drawing.Point(608, 8);
            this.btnConvertHTML.Name = "btnConvertHTML";
            this.btnConvertHTML.Size = new System.Drawing.Size(112, 23);
            this.btnConvertHTML.TabIndex = 6;
            this.btnConvertHTML.Text = "7. Convert to HTML";
            this.btnConvertHTML.Click += new System.EventHandler(this.btnConvertHTML_Click);
            // 
            // btnAddImage
            // 
            this.btnAddImage.Location = new System.Drawing.Point(440, 8);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Size = new System.Drawing.Size(80, 23);
            this.btnAddImage.TabIndex = 4;
            this.btnAddImage.Text = "5. Add Image";
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // btnFillTable
            // 
            this.btnFillTable.Location = new System.Drawing.Point(344, 8);
            this.btnFillTable.Name = "btnFillTable";
            this.btnFillTable.Size = new System.Drawing.Size(88, 23);
            this.btnFillTable.TabIndex = 3;
            this.btnFillTable.Text = "4. Fill Table";
            this.btnFillTable.Click += new System.EventHandler(this.btnFillTable_Click);
            // 
            // btnAddTable
            // 
            this.btnAddTable.Location = new System.Drawing.Point(240, 8);
            this.btnAddTable.Name = "btnAddTable";
            this.btnAddTable.Size = new System.Drawing.Size(96, 23);
            this.btnAddTable.TabIndex = 2;
            this.btnAddTable.Text = "3. Add Table";
            this.btnAddTable.Click += new System.EventHandler(this.btnAddTable_Click);
            // 
            // btnChangeText
            // 
            this.btnChangeText.Location = new System.Drawing.Point(136, 8);
            this.btnChangeText.Name = "btnChangeText";
            this.btnChangeText.Size = new System.Drawing.Size(96, 23);
            this.btnChangeText.TabIndex = 1;
            this.btnChangeText.Text = "2. Change Text";
            this.btnChangeText.Click += new System.EventHandler(this.btnChangeText_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(8, 8);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(120, 23);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "1. Create Document";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDocument1_QueryPageSettings);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // btnConvertPDF
            // 
            this.btnConvertPDF.Location = new System.Drawing.Point(728, 8);
            this.btnConvertPDF.Name = "btnConvertPDF";
            this.btnConvertPDF.Size = new System.Drawing.Size(104, 23);
            this.btnConvertPDF.TabIndex = 8;
            this.btnConvertPDF.Text = "8. Convert to PDF";
            this.btnConvertPDF.Click += new System.EventHandler(this.btnConvertPDF_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(848, 390);
            this.Controls.Add(this.docViewer1);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Create Document Example";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			//Create a new document

			//A document consists of pages that correspond
			//to physical pages in the print output.

			//Pages are a grid 1x1 (row, column) of document sections and
			//by default are initialized with a unique section taking all
			//the page area.

            Document doc = new Document();

			//Add a region to the document sections
			//regions contains elements that visually make up the document.
			//the types are:

			//SimpleRegion:
			//Occupy a section and let the addition of other regions
			//to the section

			//TableRegion:
			//Occupy a section like SimpleRegion but can contains more than 
			//one simple region in a table-row x table-column layout.

			//CustomRegion:
			//Occupy a section like SimpleRegion but allow full editing capabilities 
			//supporting other rect elements, like for instance TextRectElement,
			//TableRectElement, ImageRectElemenethat describe visual elements
			//that can be edited.

            Section section = new Section(DocumentUnit.Document);
            // In Document units, like every other measure in this form.
            section.MarginLeft = 20;
            doc.Sections.Add(section);

			//Add a region that take all default section
            DocRegion region = new DocRegion(DocumentUnit.Document);
			//Name the region as Region1
            region.Id = "Region1";
            section.Regions.Add(region);

			//Add a text to the region, this width is auto-expand-width
			//while the height is variable and depends on the text, heigh
			//text can have vertical alignment inside the TextRectElement
			//at creation height default is 0 

            TextRectElement textRect1 = new TextRectElement("This is the TextRectElement",
                DocumentUnit.Document, 0, 0, 50, new Font ("Times New Roman",8.25f) );
            // btnChangeText finds the element by this Id, so both strings must match.
            textRect1.Id = "MyText";
            region.RectElements.Add(textRect1);

            // The other buttons only work once this is set. Clicking again replaces the document,
            // which drops any table or image added before.
            docViewer1.Document = doc;
		}

		private void btnChangeText_Click(object sender, System.EventArgs e)
		{
            // Every step after the first checks that a document exists before using it.
            if (docViewer1.Document != null)
            {
				//Retrieve the the TextRectElement element
				//using the FindElement function

				//Find element search in all pages starting from the first page.
				//It is possibly to specify a start page

                TextRectElement textRect = (TextRectElement)docViewer1.Document.FindElement("MyText");
				
				//Change the text
                textRect.Text = "This is a changed text";

				//Update the document
				textRect.Update();
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		private void btnAddTable_Click(object sender, System.EventArgs e)
		{
            if (docViewer1.Document != null)
            {
				//Create a TableRectElement with widht 0, in documentUnit;
				//upper left point at 0,10 in documentUnit; 5 columns x 4 rows;
				//total width of the table is 180 document units;

                TableRectElement table = new TableRectElement(DocumentUnit.Document, 0, 10, 5, 4, 180);
                // btnFillTable looks the table up by this Id.
                table.Id = "MyTable";
				
				//Set the width of the columns

				//The TableRectElement allow elements automatically resize the cells

                table.Columns[0].Width = 20;
                table.Columns[1].Width = 40;
                table.Columns[2].Width = 50;
                // The last column takes the rest of the 180 units: 180 - (20 + 40 + 50 + 60) = 10.
                table.Columns[3].Width = 60;

				//The width of the last column is determinated by the table width
				//Subtracting other columns and/or fixed empty space from the
				//table total width

				//Set the border of the whole table
                table.SetBorder(SetBorderStyle.All, new Border(Color.Black, 0.25f));

				//Get the DocRegion used above
                DocRegion region = (DocRegion)docViewer1.Document.FindElement("Region1");
                // The table is added to the region created in step 1, found by its "Region1" Id.
                region.RectElements.Add(table);

				//Update the document
				region.Update();
			
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
		
		}

		private void btnFillTable_Click(object sender, System.EventArgs e)
		{
            if (docViewer1.Document != null)
            {
				//Get the table
                TableRectElement table = docViewer1.Document.FindElement("MyTable") as TableRectElement;
                // Null until Add Table has run, because the "as" cast gives null when nothing is
                // found.
                if (table != null)
                {
					//Initialize cells
                    for (int col = 0; col < table.Columns.Count; col++)
                        for (int row = 0; row < table.Rows.Count; row++)
                        {
                            // The text shows row then column, for example "Cell 2 3" for row 2,
                            // column 3. The indexer below is also [row, col].
                            TextRectElement text =
								new TextRectElement("Cell " + row.ToString() + " " + col.ToString(),
								DocumentUnit.Document, new Font("Times New Roman", 8.25f) );
							
							//Assing every cell a text

                            table[row, col].Value = text;
						}

					//Update all page
					table.Update();
                }
				else
					MessageBox.Show("Table not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		private void btnAddImage_Click(object sender, System.EventArgs e)
		{
            if (docViewer1.Document != null)
            {
				//Get the image from assembly
                System.IO.Stream imageStream = this.GetType().Assembly.GetManifestResourceStream("CreateDocument.Image.jpg");
                byte[] imageData = new byte[imageStream.Length];
                imageStream.Read(imageData, 0, (int)imageStream.Length);
                imageStream.Close();

                ImageRectElement image = new ImageRectElement(imageData,
                    DocumentUnit.Document, 30, 0, 50, 76);

                DocRegion region = new DocRegion(DocumentUnit.Document);

				//Vertical margin are automaticaly adjusted while the
				//visual edit of the document so, for insture the region do not
				//overlap with the previuos region, we need a gap on top margin

                region.MarginTop = 5;

                region.RectElements.Add(image);
                // The image goes in a new region in the first section, after Region1, with
                // MarginTop leaving a gap above it.
                docViewer1.Document.Sections[0].Regions.Add(region);

				//Update the document
				region.Update();			
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );		
		}


		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if (docViewer1.Document != null)
			{
                // A real print, not a preview. The flag is passed on to each page's PrintPage.
                mIsPreview = false;
                printDocument1.Print();
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );		

		}

		private void btnConvertHTML_Click(object sender, System.EventArgs e)
		{
			if (docViewer1.Document != null)
			{
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "html";
				sfd.Filter = "HTML files (*.htm; *.html)|*.htm;*.html";
				
				try
				{
					if (sfd.ShowDialog() == DialogResult.OK)
					{
                        HtmlImage[] images = null;
                        // This is a folder name relative to the HTML file, for example
                        // "report.files\" for "report.html". ToHtml receives it so the links in
                        // the HTML point there.
                        string imageFolder = Path.GetFileNameWithoutExtension(sfd.FileName) + ".files\\";
						string html = DocumentConvert.ToHtml(docViewer1.Document, imageFolder, ref images);
						
						try
						{
							// false overwrites any existing file. UTF-8 matches the charset
							// declared in the META tag written below.
							StreamWriter swText = new StreamWriter(sfd.FileName, false, System.Text.Encoding.UTF8);
							try
							{
								swText.Write("<HTML><HEAD><META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">" +
									"<BODY>" + html + "</BODY></HTML>");
							}
							catch
							{
								throw;
							}
							finally
							{
								swText.Close();
							}

							// The same relative folder placed next to the HTML file, for example
							// C:\out\report.files\ for C:\out\report.html.
							string fileContentFolder = Path.Combine(Path.GetDirectoryName(sfd.FileName), imageFolder);
							try
							{
								if (!Directory.Exists(fileContentFolder))
									Directory.CreateDirectory(fileContentFolder);

                                // ToHtml fills images through the ref argument. Each one is
                                // written under its file name only, inside fileContentFolder.
                                foreach (HtmlImage image in images)
								{
                                    // FileMode.Create overwrites an image file with the same name.
                                    FileStream fsImageWriter = new FileStream(Path.Combine(fileContentFolder, Path.GetFileName(image.Path)),
										FileMode.Create, FileAccess.Write, FileShare.Write);
									try
									{
										fsImageWriter.Write(image.ImageRaw, 0, image.ImageRaw.Length);
									}
									catch
									{
										throw;
									}
									finally
									{
										fsImageWriter.Close();
									}
								}
							}
							catch
							{
								throw;
							}
						}
						catch (Exception ex)
						{
							// Write failures are reported here. The HTML file may already be saved
							// when writing an image fails.
							MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);																	
						}


					}

				}
				catch(Exception caught)
				{
					// Failures from the dialog or from ToHtml land here.
					MessageBox.Show(caught.Message);
				}
				finally
				{
					// The dialog is disposed whether or not the conversion throws.
					sfd.Dispose();
				}
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );		
		}
        private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Print jobs reuse this form's counter, so it is reset to 0 here. Without the reset, a
            // second print would start past the last page and print nothing.
            pageNum = 0;
        }


        private void printDocument1_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {
            // QueryPageSettings fires before each PrintPage, so pageNum still points at the page
            // about to print. The bound check keeps the index inside Pages.
            if (pageNum < docViewer1.Document.Pages.Count)
            {
                docViewer1.Document.Pages[pageNum].QueryPageSettings(e);
            }
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (pageNum < docViewer1.Document.Pages.Count)
            {
                 docViewer1.Document.Pages[pageNum].PrintPage(e, mIsPreview);

                 pageNum++;
            }

            // HasMorePages is computed after the increment, so the job ends once every page has
            // printed. If the document has no pages, the first call prints nothing and stops.
            e.HasMorePages = pageNum < docViewer1.Document.Pages.Count;

        }



        /// <summary>
        /// pageNum is the index of the next page to print. BeginPrint, QueryPageSettings and
        /// PrintPage all share it.
        /// </summary>
        private int pageNum = 0;
        private bool mIsPreview = false;

        private void btnConvertPDF_Click(object sender, System.EventArgs e)
        {
            if (docViewer1.Document != null)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "pdf";
                sfd.Filter = "PDF files (*.pdf)|*.pdf";

                try
                {
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        DocumentConvert.ToPdf(docViewer1.Document, sfd.FileName);
                    }
                }
                catch (System.Exception caught)
                {
                    // Unlike the HTML handler, this shows the full exception text, including the
                    // stack trace.
                    MessageBox.Show(caught.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
	}
}
