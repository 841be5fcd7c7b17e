using System;
using System.Linq;
using Xunit;

namespace Belvevel.Tests
{
    public class ContactAndSignatureTests
    {
        [Fact]
        public void EditingContactInformationSavesTheClientAndGoesBackToTheProfile()
        {
            using var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            app.Tap("Contact Information");
            // The form opens filled from the stored client, with the birth date shown as
            // yyyy-MM-dd.
            Assert.True(app.Shows("[Enter Email] ann@example.com") && app.Shows("[date] 1985-06-20"), app.Phone.Screen());

            app.Type("[pick Title]", "Dr");
            app.Type("[Enter Name]", "Ann Lee");
            app.Type("[Enter Email]", "ann.lee@example.com");
            app.Type("[Enter Phone Number]", "416-555-0199");
            app.Type("[date]", "1986-07-21");
            // Apply sends all five edits at once; the asserts below check the toast, the return to
            // HomePage and the stored client.
            app.Tap("<Apply>");

            Assert.Contains("[toast] Updated successfully.", app.Phone.Log);
            Assert.Contains("== HomePage", app.Phone.Screen());
            Assert.True(app.Shows("Ann Lee") && app.Shows("ann.lee@example.com") && app.Shows("416-555-0199"));
            var ann = app.Store.Clients.Single(c => c.Id == "c-ann");
            Assert.Equal(("Dr", "Ann Lee", "ann.lee@example.com", "416-555-0199", new DateTime(1986, 7, 21)),
                (ann.Title, ann.Name, ann.Email, ann.PhoneNumber, ann.DateOfBirth));
        }

        [Fact]
        public void TheApisRefusalShowsItsMessageAndThePageStays()
        {
            using var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            app.Tap("Contact Information");
            app.Type("[Enter Email]", "ben@example.com");
            app.Tap("<Apply>");

            // Using another seeded client's email makes the API refuse the update, and the app
            // shows the API's message in an alert with no toast.
            Assert.Contains("[alert] Error: The email ben@example.com is already registered. [OK]", app.Phone.Log);
            Assert.DoesNotContain(app.Phone.Log, line => line.StartsWith("[toast]"));
            Assert.True(app.Shows("[Enter Email] ben@example.com") && app.Shows("<Apply>"), app.Phone.Screen());
            // The refused email stays on screen for correction, while the stored email is
            // unchanged.
            Assert.Equal("ann@example.com", app.Store.Clients.Single(c => c.Id == "c-ann").Email);
        }

        [Fact]
        public void ADrawnSignatureIsSavedReloadedAndMergedIntoTheFilesPdfPreview()
        {
            using var app = new RunningApp();
            var ann = app.Store.Clients.Single(c => c.Id == "c-ann");
            // Clearing both stored fields makes the pad start empty, so the signature drawn below
            // is the only one.
            ann.SignaturePoints = null;
            ann.Signature = null;
            app.LogIn("ann@example.com", "ann-pass-1");
            app.Tap("eSignature");
            // The pad's line starts with "[Sign:" and takes points as space-separated x,y pairs,
            // here three points.
            app.Type("[Sign:", "0,0 20,20 40,0");
            app.Tap("<Apply>");

            Assert.Contains("[toast] Updated successfully.", app.Phone.Log);
            ann = app.Store.Clients.Single(c => c.Id == "c-ann");
            // SignaturePoints keeps the three points in drawing order, flattened here to x,y
            // pairs.
            Assert.Equal(new[] { 0.0, 0, 20, 20, 40, 0 }, ann.SignaturePoints.SelectMany(p => new[] { p.X, p.Y }));
            // A PNG as wide and high as the points reach: 41 x 21.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 0, 41, 0, 0, 0, 21 }, ann.Signature.Take(4).Concat(ann.Signature.Skip(16).Take(8)));

            app.Phone.Back();
            app.Tap("eSignature");
            // Reopening the pad loads the saved points from the client rather than starting blank.
            Assert.True(app.Shows("Signed: 3 points"), app.Phone.Screen());

            app.Phone.Back();
            app.Tap("<Retainer Agreement");
            app.Tap("<\\uE705>");
            // The preview draws the saved signature as a 65x40 picture, a different size from the
            // 41x21 PNG that is stored.
            Assert.True(app.Shows("Signature: [picture 65x40]"), app.Phone.Screen());
        }

        [Theory]
        [InlineData("ben@example.com", "ben-pass-1", "Sign above the line", false)]
        [InlineData("ann@example.com", "ann-pass-1", "Signed: 6 points", true)]
        public void ThePadOpensWithTheSavedSignatureAndApplyWaitsForOne(string email, string password, string pad, bool canApply)
        {
            // Ben has no saved signature, so no Apply sends anything; Ann's seeded six-point
            // signature lets the first Apply save, and the Apply after Clear is skipped, leaving
            // exactly one toast.
            using var app = new RunningApp();
            app.LogIn(email, password);
            app.Tap("eSignature");
            Assert.True(app.Shows(pad), app.Phone.Screen());

            app.Tap("<Apply>");
            Assert.Equal(canApply, app.Phone.Log.Contains("[toast] Updated successfully."));
            // Clear empties the pad, so in both cases the next Apply waits for a new signature.
            app.Tap("<Clear>");
            app.Tap("<Apply>");
            Assert.Equal(canApply ? 1 : 0, app.Phone.Log.Count(line => line.StartsWith("[toast]")));
        }

        [Fact]
        public void ThePreviewOfAClientWithNoSignatureHasNoPicture()
        {
            using var app = new RunningApp();
            var ann = app.Store.Clients.Single(c => c.Id == "c-ann");
            ann.SignaturePoints = null;
            ann.Signature = null;
            app.LogIn("ann@example.com", "ann-pass-1");
            app.Tap("<Retainer Agreement");
            app.Tap("<\\uE705>");

            // The Signature: label stays in the preview, but with no stored signature no picture
            // follows it.
            Assert.True(app.Shows("Signature:") && !app.Shows("[picture"), app.Phone.Screen());
        }
    }
}
