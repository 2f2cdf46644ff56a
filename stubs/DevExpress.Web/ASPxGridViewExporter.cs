// Part of the stand-in for DevExpress.Web (see DevExpress.Web.cs): the vendor's grid exporter, with
// the members the timetable list sets and calls. It writes the bound rows of the grid named by
// GridViewID, in its visible columns, to the response as an attachment: xlsx through
// DocumentFormat.OpenXml, pdf through PDFsharp, csv by itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.Web
{
    public class ASPxGridViewExporter : System.Web.UI.Control
    {
        public string GridViewID { get; set; }
        public string FileName { get; set; }
        public bool Landscape { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int MaxColumnWidth { get; set; }

        // The captions of the grid's visible columns, then the text of each bound row in them.
        List<string[]> Rows()
        {
            ASPxGridView grid = (ASPxGridView)NamingContainer.FindControl(GridViewID);
            GridViewDataColumn[] columns = grid.Columns.Where(column => column.Visible).ToArray();
            List<string[]> rows = new List<string[]> { columns.Select(column => column.HeaderText).ToArray() };
            foreach (object item in grid.DataItems)
                rows.Add(columns.Select(column => column.Text(item)).ToArray());
            return rows;
        }

        public void WriteCsvToResponse()
        {
            StringBuilder csv = new StringBuilder();
            foreach (string[] row in Rows())
                csv.Append(string.Join(",", row.Select(text => "\"" + text.Replace("\"", "\"\"") + "\""))).Append("\r\n");
            Write("csv", "text/csv", new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(csv.ToString())).ToArray());
        }

        public void WriteXlsxToResponse()
        {
            MemoryStream stream = new MemoryStream();
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = document.AddWorkbookPart();
                WorksheetPart worksheet = workbook.AddNewPart<WorksheetPart>();
                SheetData data = new SheetData();
                foreach (string[] row in Rows())
                    data.AppendChild(new Row(row.Select(text => new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(text)) })));
                worksheet.Worksheet = new Worksheet(data);
                workbook.Workbook = new Workbook(new Sheets(new Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = "Sheet1" }));
            }
            Write("xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", stream.ToArray());
        }

        // A table of the rows on as many pages as they need, each column at most MaxColumnWidth points
        // wide, the text cut to its column.
        public void WritePdfToResponse()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FileFontResolver();
            List<string[]> rows = Rows();
            PdfDocument document = new PdfDocument();
            XFont font = new XFont("DejaVu Sans", 8), bold = new XFont("DejaVu Sans", 8, XFontStyleEx.Bold);
            const double lineHeight = 14, top = 30;
            PdfPage page = null;
            XGraphics graphics = null;
            double y = 0, width = 0;
            foreach (string[] row in rows)
            {
                if (page == null || y + lineHeight > page.Height.Point - top)
                {
                    if (graphics != null)
                        graphics.Dispose();
                    page = document.AddPage();
                    page.Orientation = Landscape ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                    graphics = XGraphics.FromPdfPage(page);
                    width = (page.Width.Point - LeftMargin - RightMargin) / Math.Max(row.Length, 1);
                    if (MaxColumnWidth > 0)
                        width = Math.Min(width, MaxColumnWidth);
                    y = top;
                }
                for (int i = 0; i < row.Length; i++)
                {
                    string text = row[i];
                    XFont cellFont = row == rows[0] ? bold : font;
                    while (text.Length > 0 && graphics.MeasureString(text, cellFont).Width > width - 4)
                        text = text.Substring(0, text.Length - 1);
                    graphics.DrawString(text, cellFont, XBrushes.Black, new XRect(LeftMargin + i * width + 2, y, width - 4, lineHeight), XStringFormats.CenterLeft);
                }
                y += lineHeight;
            }
            graphics.Dispose();
            MemoryStream stream = new MemoryStream();
            document.Save(stream, false);
            Write("pdf", "application/pdf", stream.ToArray());
        }

        void Write(string extension, string contentType, byte[] file)
        {
            HttpResponse response = Page.Response;
            response.Clear();
            response.ContentType = contentType;
            response.AddHeader("Content-Disposition", "attachment; filename=\"" + FileName + "." + extension + "\"");
            response.BinaryWrite(file);
            response.End();
        }

        // Fonts for PDFsharp, which finds none by itself off Windows: the first .ttf file of the
        // family (without spaces; of any family if it has none), in its bold face where there is
        // one, in the usual font folders.
        class FileFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                string name = familyName.Replace(" ", "");
                if (Find(name) == null)
                    name = "*";
                return new FontResolverInfo(bold && Find(name + "-Bold") != null ? name + "-Bold" : name);
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(Find(faceName));
            }

            static string Find(string faceName)
            {
                foreach (string folder in new[] { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) })
                    if (folder != "" && Directory.Exists(folder))
                        foreach (string file in Directory.EnumerateFiles(folder, faceName + ".ttf", SearchOption.AllDirectories))
                            return file;
                return null;
            }
        }
    }
}
