/*
 * Builds a PDF report of personal notes with MigraDoc. The constructor adjusts the styles and
 * creates one A4 content section whose page header shows the report title and a generation
 * timestamp, and whose footer shows the page number. Each AddPersonalNote call appends a note
 * block to the last section of the shared document. SaveToPdf renders everything collected so far
 * and writes it to a file. Style and section setup must run first, because note blocks are added
 * through the document's LastSection.
 */
using System;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
public class PdfCreator : IPdfCreator
   {
      /// <summary>
      /// Single MigraDoc document shared by all methods; notes accumulate in it until SaveToPdf
      /// renders it.
      /// </summary>
      private readonly Document _document;
      /// <summary>
      /// Kept so DefineContentSection can place the title in the page header.
      /// </summary>
      private readonly string   _title;

      public PdfCreator(string title, string subject, string author)
      {
         _title = title;
         _document = new Document
                             {
                                Info =
                                      {
                                         Title = title,
                                         Subject = subject,
                                         Author = author
                                      }
                             };
         // Styles are defined before the section is built, and DefineContentSection creates the
         // section that AddPersonalNote later reaches through LastSection.
         DefineStyle();
         DefineContentSection();
      }

      public void AddPersonalNote(IPersonalNote personalNote)
      {
         var section = _document.LastSection;
         // Replaces the last section's page setup with an A4 copy of the document defaults before
         // the column widths are computed from it.
         section.PageSetup = _document.DefaultPageSetup.Clone();
         section.PageSetup.PageFormat = PageFormat.A4;
         var table = section.AddTable();
         // Usable width between the margins, which each of the two columns gets half of; for
         // example, a 451pt usable width gives two 225.5pt columns.
         var pageWidth = (float)section.PageSetup.PageWidth - (float)section.PageSetup.LeftMargin - (float)section.PageSetup.RightMargin;
         var largerColumnWidth = pageWidth/2;
         var nameColumn = table.AddColumn();
         nameColumn.Width = largerColumnWidth;
         var dateColumn = table.AddColumn();
         dateColumn.Width = largerColumnWidth;
         var row = table.AddRow();
         // The title goes on the left in Heading3 and the creation date on the right in Heading4;
         // a null or empty name or author becomes an empty string.
         row.Cells[0].Style = "Heading3";
         row.Cells[0].AddParagraph($"Title: {StringHelpers.MakeStringNotNull(personalNote.Name)}");
         row.Cells[1].Style = "Heading4";
         row.Cells[1].AddParagraph(StringHelpers.GetPersonalNoteCreationDateString(personalNote));
         AddMessageFromPersonalNote(personalNote);
         // The author line follows the message text, and SpaceAfter 0 keeps it close to the rule
         // below.
         var paragraph = _document.LastSection.AddParagraph();
         paragraph.Style = "Heading5";
         paragraph.Format.SpaceAfter = 0;
         paragraph.AddText($"Author: {StringHelpers.MakeStringNotNull(personalNote.Author)}");

         // An empty paragraph with a bottom border draws the separator between consecutive notes;
         // the paragraph also gets its own cloned border and spacing.
         var horizontalRuleStyle = _document.AddStyle("HorizontalRule", "Normal");
         var border = new Border {Width = "1pt", Color = Colors.DarkGray};
         horizontalRuleStyle.ParagraphFormat.SpaceAfter = 15;
         horizontalRuleStyle.ParagraphFormat.SpaceBefore = 0;
         horizontalRuleStyle.ParagraphFormat.Borders.Bottom = border;
         var p = _document.LastSection.AddParagraph();
         p.Style = "HorizontalRule";
         p.Format.SpaceBefore = 0;
         p.Format.SpaceAfter = 10;
         p.Format.Borders.Bottom = border.Clone();
      }

      public void SaveToPdf(string path)
      {
         try
         {
            // The true argument requests Unicode text encoding in the rendered PDF.
            var renderer = new PdfDocumentRenderer(true) { Document = _document };
            renderer.RenderDocument();
            renderer.PdfDocument.Save(path);
         }
         catch (Exception ex)
         {
            Logger.Error("Error while creating PDF", ex);
            // Any rendering or save failure is logged and rethrown as IOException carrying only
            // the original message, so callers need to handle IOException.
            throw new IOException(ex.Message);
         }
      }

      private void AddMessageFromPersonalNote(IPersonalNote personalNote)
      {
         // The message gets its own left-aligned paragraph after the title and date table.
         var paragraph = _document.LastSection.AddParagraph();
         paragraph.Format.Alignment = ParagraphAlignment.Left;
         paragraph.AddText(StringHelpers.MakeStringNotNull(personalNote.Message));
      }

      /// <summary>
      /// Adjusts built-in MigraDoc styles by name: Calibri for body text and small bold italic
      /// Heading3 to Heading5 for a note's title, date and author.
      /// </summary>
      private void DefineStyle()
      {
         var style = _document.Styles["Normal"];
         style.Font.Name = "Calibri";

         style = _document.Styles["Heading1"];
         style.Font.Name = "Tahoma";
         style.Font.Size = 14;
         style.Font.Bold = true;
         style.Font.Color = Colors.Black;
         style.ParagraphFormat.PageBreakBefore = true;
         style.ParagraphFormat.SpaceAfter = 6;

         style = _document.Styles["Heading2"];
         style.Font.Size = 12;
         style.Font.Bold = true;
         style.ParagraphFormat.PageBreakBefore = false;
         style.ParagraphFormat.SpaceBefore = 6;
         style.ParagraphFormat.SpaceAfter = 6;

         style = _document.Styles["Heading3"];
         style.Font.Size = 10;
         style.Font.Bold = true;
         style.Font.Italic = true;
         style.ParagraphFormat.SpaceBefore = 6;
         style.ParagraphFormat.SpaceAfter = 6;
         style.ParagraphFormat.Alignment = ParagraphAlignment.Left;

         style = _document.Styles["Heading4"];
         style.Font.Size = 10;
         style.Font.Bold = true;
         style.Font.Italic = true;
         style.ParagraphFormat.SpaceBefore = 6;
         style.ParagraphFormat.SpaceAfter = 6;
         style.ParagraphFormat.Alignment = ParagraphAlignment.Right;
         style.ParagraphFormat.LeftIndent = 15;

         style = _document.Styles["Heading5"];
         style.Font.Size = 10;
         style.Font.Bold = true;
         style.Font.Italic = true;
         style.ParagraphFormat.SpaceBefore = 6;
         style.ParagraphFormat.SpaceAfter = 3;
         style.ParagraphFormat.Alignment = ParagraphAlignment.Right;

         // Tab stops place tabbed text right-aligned at 16cm in headers and centered at 8cm in
         // footers, where the page number follows a tab.
         style = _document.Styles["Header"];
         style.ParagraphFormat.AddTabStop("16cm", TabAlignment.Right);

         style = _document.Styles["Footer"];
         style.ParagraphFormat.AddTabStop("8cm", TabAlignment.Center);
      }

      private void DefineContentSection()
      {
         var section = _document.AddSection();
         section.PageSetup = _document.DefaultPageSetup.Clone();
         section.PageSetup.PageFormat = PageFormat.A4;
         // Page numbering starts at 1, and odd and even pages do not get separate headers and
         // footers.
         section.PageSetup.OddAndEvenPagesHeaderFooter = false;
         section.PageSetup.StartingNumber = 1;

         var header = section.Headers.Primary;
         var table = header.AddTable();
         var pageWidth = (float)section.PageSetup.PageWidth - (float)section.PageSetup.LeftMargin - (float)section.PageSetup.RightMargin;
         var largerColumnWidth = pageWidth/2;
         var nameColumn = table.AddColumn();
         nameColumn.Width = largerColumnWidth;
         var generatedColumn = table.AddColumn();
         generatedColumn.Width = largerColumnWidth;
         var row = table.AddRow();
         row.Cells[0].AddParagraph(_title);
         var right = row.Cells[1].AddParagraph("Generated: ");
         right.Format.Alignment = ParagraphAlignment.Right;
         // Quoted slashes stay literal; the field is filled in at render time in 12-hour form with
         // AM/PM.
         right.AddDateField("MM'/'dd'/'yy hh:mm tt");

         var footer = new Paragraph();
         footer.AddTab();
         footer.AddPageField();

         // The first body paragraph is an empty rule that separates the page header from the first
         // note.
         var horizontalRuleStyle = _document.AddStyle("HorizontalRule", "Normal");
         var border = new Border {Width = "1pt", Color = Colors.DarkGray};
         horizontalRuleStyle.ParagraphFormat.SpaceAfter = 5;
         horizontalRuleStyle.ParagraphFormat.SpaceBefore = 5;
         horizontalRuleStyle.ParagraphFormat.Borders.Bottom = border;
         var paragraph = section.AddParagraph();
         paragraph.Style = "HorizontalRule";
         paragraph.Format.SpaceAfter = 10;
         paragraph.Format.Borders.Bottom = border.Clone();

         section.Footers.Primary.Add(footer);
         // The even-page footer gets a clone rather than the same paragraph object already added
         // to the primary footer.
         section.Footers.EvenPage.Add(footer.Clone());
      }
   }
}
