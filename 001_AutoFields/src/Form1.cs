/*
 * Builds a one-section A5 document with automatic page-number, page-count and date fields plus a
 * table, and shows it in the DocViewer. The same viewer document can then be printed, exported to
 * HTML with side files for images, or saved and reloaded as an XML .mdoc file. docViewer1.Document
 * stays null until Create or Open sets it, and Print, HTML export and Save show an error box
 * instead of acting while it is null. Printing runs through PrintDocument events that share the
 * pageNum counter: BeginPrint resets it, then QueryPageSettings and PrintPage work on the page at
 * that index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Mocosh.Documents;
using Mocosh.Documents.Design;
using System.IO;
using System.Text;

namespace AutoFields
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Mocosh.Documents.DocViewer docViewer1;
		private System.Windows.Forms.Button btnCreateDocument;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnConvertHTML;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnSave;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Index of the next page to print, shared by the three print event handlers and reset to 0
		/// at the start of each job.
		/// </summary>
		private int pageNum = 0;
		/// <summary>
		/// Passed to each page's PrintPage call; this code only ever sets it to false.
		/// </summary>
		private bool mIsPreview = false;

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
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnConvertHTML = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnCreateDocument = new System.Windows.Forms.Button();
			this.docViewer1 = new Mocosh.Documents.DocViewer();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.btnOpen,
																				 this.btnSave,
																				 this.btnConvertHTML,
																				 this.btnPrint,
																				 this.btnCreateDocument});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 40);
			this.panel1.TabIndex = 0;
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(520, 8);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(120, 23);
			this.btnOpen.TabIndex = 4;
			this.btnOpen.Text = "5. Open Document";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(392, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "4. Save Document";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnConvertHTML
			// 
			this.btnConvertHTML.Location = new System.Drawing.Point(248, 8);
			this.btnConvertHTML.Name = "btnConvertHTML";
			this.btnConvertHTML.Size = new System.Drawing.Size(136, 23);
			this.btnConvertHTML.TabIndex = 2;
			this.btnConvertHTML.Text = "3. Convert to HTML";
			this.btnConvertHTML.Click += new System.EventHandler(this.btnConvertHTML_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(144, 8);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(96, 23);
			this.btnPrint.TabIndex = 1;
			this.btnPrint.Text = "2. Print";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnCreateDocument
			// 
			this.btnCreateDocument.Location = new System.Drawing.Point(8, 8);
			this.btnCreateDocument.Name = "btnCreateDocument";
			this.btnCreateDocument.Size = new System.Drawing.Size(128, 23);
			this.btnCreateDocument.TabIndex = 0;
			this.btnCreateDocument.Text = "1. Create Document";
			this.btnCreateDocument.Click += new System.EventHandler(this.btnCreateDocument_Click);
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
			// printDocument1
			// 
			this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.printDocument1.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDocument1_QueryPageSettings);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 430);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.docViewer1,
																		  this.panel1});
			this.Name = "Form1";
			this.Text = "AutoFields Example";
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

		private void btnCreateDocument_Click(object sender, System.EventArgs e)
		{
			// create document
			Document doc = new Document();

			// create section
			Section section = new Section(DocumentUnit.Inch, new SectionPageSettings("A5", System.Drawing.Printing.PaperKind.A5, true, 583, 827));
			// Header, footer and regions below all belong to this section, so it must be added
			// before or after filling them but before the document is shown.
			doc.Sections.Add(section);

			// page num
			PageNumAutoField pageNum = new PageNumAutoField(DocumentUnit.Inch, 0, 0, 0.2F, 0.2F);
			pageNum.Font = new Font("Times New Roman", 8.25F);
			// Footer items sit left to right in inches: number at x 0 (width 0.2), the word "of"
			// at 0.2, and the count at 0.4 (width 0.3).
			section.Footer.RectElements.Add(pageNum);

			// "pager"
			TextRectElement pager = new TextRectElement("of", DocumentUnit.Inch, 0.2F, 0);
			// Reuses the page number's Font instance so all footer and header text matches.
			pager.Font = pageNum.Font;
			section.Footer.RectElements.Add(pager);

			// page count
			PageCountAutoField pageCount = new PageCountAutoField(DocumentUnit.Inch, 0.4F, 0, 0.3F, 0.2F);
			pageCount.Font = pageNum.Font;
			section.Footer.RectElements.Add(pageCount);

			// date/time
			DateTimeAutoField date = new DateTimeAutoField(DocumentUnit.Inch, 0, 0, 1, 0.2F);
			date.Font = pageNum.Font;
			date.CustomFormat = "D";
			section.Header.RectElements.Add(date);

			// region
			DocRegion region = new DocRegion(DocumentUnit.Inch);
			section.Regions.Add(region);

			// table
			TableRectElement tableRect = new TableRectElement(DocumentUnit.Inch, 0, 0, 50, 5, 5F);
			tableRect.SetBorder(SetBorderStyle.All, new Border(Color.Black, 0.25F));
			tableRect.Rows[0].BackColor = Color.Silver;
			// Row 0 is the header row, given a silver background above.
			tableRect.HeaderRowsCount = 1;
			tableRect[0, 0].Value = new TextRectElement("Table Header", DocumentUnit.Inch, pageNum.Font);
			// Cell (0,1) spans two columns, covering (0,2), which is why the nested table goes
			// into (0,3), the next free cell.
			tableRect[0, 1].ColSpan = 2;
			TextRectElement tableCell01 = new TextRectElement("Merged Cells", DocumentUnit.Inch, pageNum.Font);
			tableCell01.HorizontalAlignment = StringAlignment.Center;
			tableRect[0, 1].Value = tableCell01;

			// nested table
			TableRectElement tableRect2 = new TableRectElement(DocumentUnit.Inch, 3, 4, 1);
			tableRect2.SetBorder(SetBorderStyle.All, new Border(Color.Black, 0.25F));
			tableRect[0, 3].Value = tableRect2;

			// The table is added to the region only after all cells are set.
			region.RectElements.Add(tableRect);

			// show document
			docViewer1.Document = doc;
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if(docViewer1.Document != null)
			{
				// Printing to a real printer, so the pages are told this is not a preview.
				mIsPreview = false;
				printDocument1.Print();
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Without this reset a second print job would start past the last page and print
			// nothing.
			pageNum = 0;
		}

		private void printDocument1_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			// Bounds check so a query after the last page does not index past the page list.
			if(pageNum < docViewer1.Document.Pages.Count)
				docViewer1.Document.Pages[pageNum].QueryPageSettings(e);
		}

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			if(pageNum < docViewer1.Document.Pages.Count)
			{
				docViewer1.Document.Pages[pageNum].PrintPage(e, mIsPreview);
				pageNum ++;
			}

			// Checked after the increment: with 3 pages, the third call leaves pageNum at 3, so
			// this is false and the job ends. With 0 pages the first call prints nothing and ends
			// the job.
			e.HasMorePages = (pageNum < docViewer1.Document.Pages.Count);
		}

		private void btnConvertHTML_Click(object sender, System.EventArgs e)
		{
			if(docViewer1.Document != null)
			{
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				try
				{
					saveFileDialog1.DefaultExt = "html";
					saveFileDialog1.Filter = "HTML files (*.htm; *.html)|*.htm;*.html";
			
					if(saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						HtmlImage[] images = null;

						// For "report.html" this gives the relative folder "report.files\", used
						// both in the HTML image links and as the folder created beside the file.
						string imgPath = Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + ".files\\";
						// The converter fills images through the ref argument with the picture
						// data the HTML refers to.
						string contents = DocumentConvert.ToHtml(docViewer1.Document, imgPath, ref images);
						
						try
						{
							// write html file
							StreamWriter writer = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
							try
							{
								writer.Write("<HTML>" + 
									"<HEAD>" +
									"<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">" +
									"<BODY>" + 
									contents + 
									"</BODY>" +
									"</HTML>");
							}
							catch
							{
								// Rethrows so the outer handler shows the message, while finally
								// still closes the file.
								throw;
							}
							finally
							{
								writer.Close();
							}

							// write images
							string imagePath = Path.Combine(Path.GetDirectoryName(saveFileDialog1.FileName), imgPath);
							try
							{
								if(!Directory.Exists(imagePath))
									Directory.CreateDirectory(imagePath);
							
								foreach(HtmlImage image in images)
								{
									// Each image is stored under the last part of its own path
									// inside the image folder, matching the relative links.
									FileStream fs = new FileStream(Path.Combine(imagePath, Path.GetFileName(image.Path)), FileMode.Create, FileAccess.Write, FileShare.Write);
									try
									{
										fs.Write(image.ImageRaw, 0, image.ImageRaw.Length);
									}
									catch
									{
										throw;
									}
									finally
									{
										fs.Close();
									}
								}

							}
							catch
							{
								throw;
							}
						}
						catch(Exception xe)
						{
							// File-writing errors are shown here. Dialog and conversion errors
							// reach the outer catch below.
							MessageBox.Show(xe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					// The dialog is disposed whether the export succeeded, was cancelled or
					// failed.
					saveFileDialog1.Dispose();
				}
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if(docViewer1.Document != null)
			{
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.DefaultExt = "mdoc";
				saveFileDialog1.Filter = "mdoc files (*.mdoc)|*.mdoc";
			
				if(saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					try
					{
						docViewer1.Document.WriteToXmlFile(saveFileDialog1.FileName, System.Text.Encoding.UTF8);
					}
					catch(Exception xe)
					{
						MessageBox.Show(xe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				saveFileDialog1.Dispose();
			}
			else
				MessageBox.Show("Document not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "mdoc files (*.mdoc)|*.mdoc";
			
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The viewer's document is replaced only if reading succeeds. On an error the
					// previous document stays shown.
					docViewer1.Document = Document.ReadFromXmlFile(openFileDialog1.FileName);
				}
				catch(Exception xe)
				{
					MessageBox.Show(xe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			openFileDialog1.Dispose();
		}
	}
}
