/*
 * Tests the client's file list and the file page: opening a file, editing and applying its custom
 * fields, viewing its PDF preview and approving it through the radial menu. OpenFile logs in as
 * Ann and taps a file row, optionally changing the Store first so that the app loads the changed
 * data. Tree walks the element tree, including templates hosted by TemplateHostView, so tests can
 * check which field templates were built and set properties on them. Approval answers a
 * confirmation prompt queued before the tap. The result is checked in the stored file's status and
 * in the Outbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvevel.AppLayout.Controls;
using Belvevel.AppLayout.Views;
using Belvevel.Models;
using Belvevel.Views.Templates;
using Xamarin.Forms;
using Xunit;

namespace Belvevel.Tests
{
    public class MyFilesTests
    {
        /// <summary>
        /// before runs ahead of logging in, so its Store edits are what the app loads for the
        /// profile and the file.
        /// </summary>
        static RunningApp OpenFile(string file, Action<RunningApp> before = null)
        {
            var app = new RunningApp();
            before?.Invoke(app);
            app.LogIn("ann@example.com", "ann-pass-1");
            // A file row's label starts with the file name followed by " |" and its status.
            app.Tap($"<{file} |");
            return app;
        }

        /// <summary>
        /// First throws if the file is not in the Store, so callers look it up while it is present.
        /// </summary>
        static MyFile Stored(RunningApp app, string id) => app.Store.MyFiles.First(f => f.Id == id);

        // The radial menu's approve item shows its glyph.
        static void Approve(RunningApp app, string answer)
        {
            // The answer is queued before the tap, so the confirmation prompt the tap opens is
            // answered at once.
            app.Phone.Answers.Enqueue(answer);
            app.Tap("<\\uE706>");
        }

        /// <summary>
        /// Each element yields itself, then its logical children's subtrees, then, for a
        /// TemplateHostView, the subtree of its Template, so templates hosted that way are also
        /// found.
        /// </summary>
        static IEnumerable<Element> Tree(Element e) => new[] { e }
            .Concat(((IElementController)e).LogicalChildren.SelectMany(Tree))
            .Concat(e is TemplateHostView host && host.Template != null ? Tree(host.Template) : new Element[0]);

        [Fact]
        public void TheProfileShowsTheClientAndHerFiles()
        {
            using var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            foreach (var line in new[] { "Ann Archer", "CL-1001", "ann@example.com", "416-555-0101", "<Retainer Agreement | New>", "<Release Form | Signed>" })
                Assert.True(app.Shows(line), line);
        }

        [Fact]
        public void AClientWithoutFilesSeesNoFilesFound()
        {
            using var app = new RunningApp();
            app.LogIn("ben@example.com", "ben-pass-1");
            Assert.True(app.Shows("No Files Found."));
        }

        [Fact]
        public void AFileOpensWithItsTrackerAndOneRowPerFieldInOrder()
        {
            // Stored out of order: the page lists the fields by their Order.
            using var app = OpenFile("Retainer Agreement", a => Stored(a, "f-retainer").CustomFields = Stored(a, "f-retainer").CustomFields.Reverse().ToList());
            Assert.IsType<TemplateHostPage>(app.Phone.CurrentPage);
            // Split drops the page's title line, so the first numbered line after it must be the
            // file name.
            Assert.StartsWith("1. Retainer Agreement\n", app.Phone.Screen().Split('\n', 2)[1]);
            Assert.True(app.Shows("New  Created") && app.Shows("Signed") && app.Shows("Completed") && app.Shows("<Apply>"));
            var rows = Tree(app.Phone.CurrentPage).OfType<TemplateBase>().Select(t => t.GetType()).ToList();
            // There is one row per field in Order: eight templates, each chosen by the field's
            // type.
            Assert.Equal(new[] { typeof(TextEntryTemplate), typeof(DateTimeEntryTemplate), typeof(DateTimeEntryTemplate), typeof(CurrencyEntryTemplate),
                typeof(DecimalEntryTemplate), typeof(CheckBoxEntryTemplate), typeof(DropDownEntryTemplate), typeof(DropDownEntryTemplate) }, rows);
            // The dropdowns show the chosen item's text and the selected items joined by ", ".
            Assert.True(app.Shows("Full coverage") && app.Shows("Head, Leg"));
        }

        [Fact]
        public void AFilePastNewIsReadOnlyWithoutApply()
        {
            using var app = OpenFile("Release Form");
            Assert.True(app.Shows("Signed  Signed"));
            Assert.False(app.Shows("<Apply>"));
            // Typing into a read-only field is logged as [disabled], and the text stays.
            app.Type("PN-12345", "PN-0");
            Assert.Contains(app.Phone.Log, l => l.StartsWith("[disabled]"));
            Assert.True(app.Shows("PN-12345"));
        }

        [Fact]
        public void ApplySavesTheEditedFieldsAndReopeningShowsThem()
        {
            using var app = OpenFile("Retainer Agreement");
            app.Type("PN-12345", "PN-999");
            // Find returns the Injuries label's line; the line after it is its editor, and typing
            // Back there selects that item.
            app.Phone.Type(app.Phone.Find("Injuries") + 1, "Back");
            app.Tap("<Apply>");
            Assert.Contains("[toast] Your changes have been saved.", app.Phone.Log);
            var fields = Stored(app, "f-retainer").CustomFields;
            Assert.Equal("PN-999", fields.First(f => f.Name == "PolicyNumber").Value);
            Assert.True(fields.First(f => f.Name == "Injuries").KeyValues.First(k => k.Key == "Back").IsSelected);
            // Leaving the file and reopening it from the list reloads it, so the saved values must
            // show.
            app.Tap("<\\uE709>");
            app.Tap("<Retainer Agreement |");
            Assert.True(app.Shows("PN-999") && app.Shows("Head, Back, Leg"));
        }

        [Fact]
        public void ThePdfButtonShowsTheFileMergedWithTheClientAndFields()
        {
            using var app = OpenFile("Retainer Agreement");
            app.Tap("<\\uE705>");
            Assert.True(app.Shows("My File"));
            // Client, email and city come from the client record, and the policy number comes from
            // the file's fields.
            Assert.True(app.Shows("Client: Ann Archer Email: ann@example.com City: Toronto Policy number: PN-12345"));
            // The client's signature goes to her own field only, not to counsel's.
            Assert.True(app.Shows("Signature: [picture 65x40] Counsel:") && !app.Shows("Counsel: [picture"), app.Phone.Screen());
        }

        [Fact]
        public void AClientWithoutASignatureStillGetsThePreview()
        {
            using var app = OpenFile("Retainer Agreement", a => a.Store.Clients.First(c => c.Id == "c-ann").Signature = null);
            app.Tap("<\\uE705>");
            // A missing signature must not raise an error alert.
            Assert.DoesNotContain(app.Phone.Log, l => l.StartsWith("[alert]"));
            Assert.True(app.Shows("Client: Ann Archer"));
        }

        [Fact]
        public void SigningConfirmedMakesTheFileSignedReadOnlyAndMailsItsCreator()
        {
            using var app = OpenFile("Retainer Agreement");
            Approve(app, "yes");
            var file = Stored(app, "f-retainer");
            Assert.Equal(DocumentStatus.Signed, file.Status);
            // SignedDate is compared as a UTC date, so a signing near local midnight still
            // matches.
            Assert.Equal(DateTime.UtcNow.Date, file.SignedDate?.ToUniversalTime().Date);
            Assert.True(app.Shows("Signed  Signed " + DateTime.UtcNow.ToShortDateString()));
            Assert.False(app.Shows("<Apply>"));
            app.Type("PN-12345", "PN-0");
            Assert.True(app.Shows("PN-12345"));
            // A single templated email named MyFileSignedNotification goes only to the file's
            // creator.
            var email = Assert.IsType<TemplateEmailRequest>(Assert.Single(app.Store.Outbox));
            Assert.Equal("MyFileSignedNotification", email.Template.Name);
            Assert.Equal(new[] { "sam@example.com" }, email.ToAddresses);
        }

        [Fact]
        public void SigningThatTheApiRefusesLeavesTheFileNewToSignAgain()
        {
            using var app = OpenFile("Retainer Agreement");
            var file = Stored(app, "f-retainer");
            // Removing the file from the Store makes the sign request fail.
            app.Store.MyFiles.Remove(file);
            Approve(app, "yes");
            Assert.Contains(app.Phone.Log, l => l.StartsWith("[alert] Error:"));
            // Putting it back lets the second attempt sign it, which shows the refused attempt
            // left the file open to signing.
            app.Store.MyFiles.Add(file);
            app.Tap("<>"); // the centre button opens the menu again
            Approve(app, "yes");
            Assert.Equal(DocumentStatus.Signed, Stored(app, "f-retainer").Status);
        }

        [Fact]
        public void TheFieldTemplatesTakeReadOnly()
        {
            using var app = OpenFile("Retainer Agreement");
            var templates = Tree(app.Phone.CurrentPage).OfType<TemplateBase>().Where(t => !(t is DropDownEntryTemplate)).ToList();
            // dynamic sets IsReadOnly by name on each template type, and Phone.Run does it on the
            // phone's main thread.
            app.Phone.Run(() => templates.ForEach(t => ((dynamic)t).IsReadOnly = true));
            // Every Entry inside the templates must follow the flag.
            Assert.All(templates.SelectMany(Tree).OfType<Entry>(), e => Assert.True(e.IsReadOnly));
            app.Type("[date] 2024-03-15", "2024-01-01");
            app.Tap("<( ) Yes>");
            // Both the date edit and the Yes tap are refused and logged as [disabled], leaving the
            // date and the No choice as they were.
            Assert.Equal(2, app.Phone.Log.Count(l => l.StartsWith("[disabled]")));
            Assert.True(app.Shows("[date] 2024-03-15") && app.Shows("<(o) No>"));
        }

        [Fact]
        public void SigningDeclinedChangesNothing()
        {
            using var app = OpenFile("Retainer Agreement");
            // Answering no leaves the file New, sends no mail and keeps Apply on screen.
            Approve(app, "no");
            Assert.Contains(app.Phone.Log, l => l.StartsWith("[confirm]"));
            Assert.Equal(DocumentStatus.New, Stored(app, "f-retainer").Status);
            Assert.Empty(app.Store.Outbox);
            Assert.True(app.Shows("<Apply>"));
        }
    }
}
