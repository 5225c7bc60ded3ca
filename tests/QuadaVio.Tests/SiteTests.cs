/*
 * Drives the portal's admin pages over HTTP with a Browser client: full postbacks for forms and
 * downloads, and partial postbacks that name an update panel and the control that triggers it.
 * Rows are seeded through the Patient, Doctor, Herbal, Speciality, Files and Appointment calls
 * inherited from DbTest. Expected values come from SQL run through Scalar or from CommonHelper, so
 * the page is checked against the data rather than against fixed numbers. Each test creates its
 * own Browser, and therefore its own session, so a sign-in in one test never carries into another.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using QuadaVio.BAL;
using Xunit;

namespace QuadaVio.Tests
{
    /// <summary>
    /// The portal's pages, through the site as the test command starts it.
    /// </summary>
    public class SiteTests : DbTest
    {
        /// <summary>
        /// Prefix of the server-side IDs of controls inside the content placeholder, put in front
        /// of every field and button name that is posted.
        /// </summary>
        private const string ContentPrefix = Browser.ContentPrefix;
        /// <summary>
        /// Pages that need a session. The same list drives both the check that they redirect when
        /// signed out and the check that the menu links to all of them.
        /// </summary>
        private static readonly string[] AdminPages = { "Dashboard.aspx", "DoctorRegistrations.aspx", "PatientRegistrationReport.aspx", "DoctorRegistrationReport.aspx", "HerbalRegistrationReport.aspx", "SearchAppointments.aspx", "ViewProfile.aspx" };

        private static string Label(string html, string id)
        {
            // Takes the digits inside the element whose id ends with the given name. If there is
            // no match, Groups[1].Value is an empty string, so a missing label fails the
            // comparison rather than throwing.
            return Regex.Match(html, "id=\"ctl00_ContentPlaceHolder1_" + id + "\">(\\d+)<").Groups[1].Value;
        }

        private static string Row(string html, string text)
        {
            // The lazy .*? with Singleline takes each <tr> up to its first </tr>, even across line
            // breaks. Returns the first row containing the text, or null when none does, which the
            // search test relies on.
            return Regex.Matches(html, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).FirstOrDefault(r => r.Contains(text));
        }

        [Fact]
        public void SignInStaysOnBlankOrWrongPairAndGoesToTheDashboardWithTheAdminPair()
        {
            var browser = new Browser();
            browser.Get("PortalHome.aspx");
            // A blank password of one space, then a wrong one: both must answer 200 on the sign-in
            // page. The following Dashboard request is redirected, which shows that no session was
            // created.
            browser.PostBack(null, "txtUsername", Browser.Admin, "txtpwd", " ", "LoginButton", "Sign in");
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
            browser.PostBack(null, "txtUsername", Browser.Admin, "txtpwd", "wrong", "LoginButton", "Sign in");
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
            browser.Get("Dashboard.aspx");
            Assert.EndsWith("PortalHome.aspx", browser.Location);

            browser.Get("PortalHome.aspx");
            browser.PostBack(null, "txtUsername", Browser.Admin, "txtpwd", Browser.Password, "LoginButton", "Sign in");
            Assert.EndsWith("/Dashboard.aspx", browser.Location);
            browser.Get("Dashboard.aspx");
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
        }

        [Fact]
        public void SignOutAbandonsTheSession()
        {
            // Logout must redirect, and the Dashboard must redirect afterwards too, so the same
            // cookies no longer open admin pages.
            var browser = new Browser().SignIn();
            browser.Get("Logout.aspx");
            Assert.EndsWith("PortalHome.aspx", browser.Location);
            browser.Get("Dashboard.aspx");
            Assert.EndsWith("PortalHome.aspx", browser.Location);
        }

        [Fact]
        public void EveryAdminPageSendsAVisitorWithNoSessionToSignIn()
        {
            var browser = new Browser();
            foreach (var page in AdminPages)
            {
                browser.Get(page);
                Assert.EndsWith("PortalHome.aspx", browser.Location);
            }
        }

        [Fact]
        public void DashboardShowsTheAllTimeCounts()
        {
            Patient(DateTime.Now);
            var browser = new Browser().SignIn();
            browser.Get("Dashboard.aspx");
            // The counts are rendered by the timer-driven refresh of UP_Today_Stats, not on the
            // first GET, so the timer tick is posted to fill them.
            var html = browser.AsyncPostBack("UP_Today_Stats", ContentPrefix + "todayStatsTimer");

            Assert.Equal(Scalar("SELECT COUNT(*) FROM tblPatients WHERE Status = 1").ToString(), Label(html, "lbl_Patients_Today_Count"));
            Assert.Equal(Scalar("SELECT COUNT(*) FROM tblDoctors WHERE Status = 1").ToString(), Label(html, "lbl_Doctors_Today_Count"));
            Assert.Equal(Scalar("SELECT COUNT(*) FROM tblProfessionals WHERE Status = 1").ToString(), Label(html, "lbl_Herbals_Today_Count"));
            // Unlike the other three counts, appointments are compared without a Status filter.
            Assert.Equal(Scalar("SELECT COUNT(*) FROM tblAppointments").ToString(), Label(html, "lbl_Appoints_Today_Count"));
        }

        [Fact]
        public void DashboardShowsTheDayWeekAndMonthCounts()
        {
            Patient(DateTime.Now.AddDays(-3));
            Herbal(DateTime.Now.AddDays(-20));
            var browser = new Browser().SignIn();
            browser.Get("Dashboard.aspx");
            var html = browser.AsyncPostBack("UP_Summary_Stats", ContentPrefix + "summaryStatsTimer");
            var expected = new CommonHelper().GetSummaryStatCount();

            // The patient seeded three days ago must land in the week count. This keeps the loop
            // below from passing on values that never include the seeded row.
            Assert.NotEqual(0, expected.WeekPatientsCount);
            foreach (var p in typeof(BAL_SummaryStatCounts).GetProperties())
            {
                var part = Regex.Match(p.Name, "^(Today|Week|Month)(\\w+)Count$").Groups;
                // Maps each property onto a label id. For example, TodayPatientsCount gives groups
                // "Today" and "Patients", so the id is lbl_Patients_Day_Count. WeekDoctorsCount
                // gives lbl_Doctors_Week_Count.
                var id = "lbl_" + part[2].Value + "_" + (part[1].Value == "Today" ? "Day" : part[1].Value) + "_Count";
                Assert.Equal(p.GetValue(expected).ToString(), Label(html, id));
            }
        }

        [Fact]
        public void PendingRegistrationsListTheDoctorWithItsFileLink()
        {
            var doctor = Doctor(DateTime.Now, Speciality());
            Files(doctor, 1);
            var browser = new Browser().SignIn();
            browser.Get("DoctorRegistrations.aspx");
            // The pending list arrives through the regStatsTimer tick. The row is found by the
            // doctor id sitting alone in a cell.
            var row = Row(browser.AsyncPostBack("UP_Today_Stats", ContentPrefix + "regStatsTimer"), "<td>" + doctor + "</td>");

            Assert.Contains("<td>Spec" + Mark + "</td>", row);
            // The link is built from Mark and file number 1, matching the single file attached by
            // Files(doctor, 1).
            Assert.Contains("<a target=\"blank\" href=\"http://doctorfiles.example/docs/" + Mark + "-1.pdf\">View File</a>", row);
        }

        [Fact]
        public void ApprovingADoctorApprovesTheRowMailsTheDoctorAndDropsItFromTheList()
        {
            var doctor = Doctor(DateTime.Now, Speciality());
            var email = (string)Scalar("SELECT EmailID FROM tblDoctors WHERE DoctorId = @p0", doctor);
            var browser = new Browser().SignIn();
            browser.Get("DoctorRegistrations.aspx");
            var row = Row(browser.AsyncPostBack("UP_Today_Stats", ContentPrefix + "regStatsTimer"), "<td>" + doctor + "</td>");
            // Pulls the approve link's control id out of the row's __doPostBack call. &#39; is the
            // HTML-encoded quote around that id, so [^&]+ stops at its closing quote.
            var link = Regex.Match(row, "__doPostBack\\(&#39;([^&]+lnkApprove)&#39;").Groups[1].Value;

            // Posting back with that link id as the trigger clicks Approve for this row only.
            var html = browser.AsyncPostBack("UP_Today_Stats", link);

            Assert.Contains("alert('Doctor registration approved successfully.')", html);
            Assert.DoesNotContain("<td>" + doctor + "</td>", html);
            Assert.Equal(true, Scalar("SELECT ApprovedState FROM tblDoctors WHERE DoctorId = @p0", doctor));
            // Mail is read as .eml files from the folder named by QUADAVIO_MAIL_DIR and filtered
            // by the doctor's address. Assert.Single then requires exactly one message to this
            // doctor.
            var mails = Directory.GetFiles(Environment.GetEnvironmentVariable("QUADAVIO_MAIL_DIR"), "*.eml")
                .Select(File.ReadAllText).Where(m => m.Contains("To: " + email)).ToList();
            Assert.Single(mails);
            Assert.Contains("Subject: Ralvorio - Account Approved", mails[0]);
            Assert.Contains("<a href='http://www.portal.example/Login.aspx'>Login</a>", mails[0]);
        }

        [Theory]
        [InlineData("PatientRegistrationReport", "tblPatients")]
        [InlineData("DoctorRegistrationReport", "tblDoctors")]
        [InlineData("HerbalRegistrationReport", "tblProfessionals")]
        public void ReportsFillTheGridAndDownloadExcelAndPdf(string report, string table)
        {
            // Seeded names start with this prefix followed by Mark, which lets the grid and the
            // Excel file be searched for the row.
            var name = table == "tblPatients" ? "Pat" : table == "tblDoctors" ? "Doc" : "Herb";
            if (table == "tblPatients") Patient(DateTime.Now.AddDays(-5));
            else if (table == "tblDoctors") Doctor(DateTime.Now.AddDays(-5), Speciality(), approved: true);
            else Herbal(DateTime.Now.AddDays(-5));
            var browser = new Browser().SignIn();
            browser.Get(report + ".aspx");
            // Field name and value for the period drop-down, posted again with every postback so
            // the server keeps the selection.
            var period = new[] { ContentPrefix + "cbDaySelect", "One week" };

            // The search itself is not asserted. The grid content comes back with the later timer
            // tick, which is what gets checked.
            browser.AsyncPostBack("Analytic_Stats", ContentPrefix + "btnDaySearch", period);
            Assert.Contains(name + Mark, browser.AsyncPostBack("Analytic_Stats", ContentPrefix + "regStatsTimer", period));

            browser.PostBack(ContentPrefix + "btnExcelDownload", period);
            Assert.Equal("application/vnd.ms-excel", browser.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains(report + ".xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            // The Excel response body is read as text and must contain the seeded row.
            Assert.Contains(name + Mark, browser.Html);

            browser.PostBack(ContentPrefix + "btnPdfDownload", period);
            Assert.Equal("application/pdf", browser.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains(report + ".pdf", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.StartsWith("%PDF", browser.Html);

            // A different period, "Today", while the seeded row is five days old. The PDF must
            // still be complete, from the %PDF header to the %%EOF trailer.
            browser.PostBack(ContentPrefix + "btnPdfDownload", ContentPrefix + "cbDaySelect", "Today");
            Assert.StartsWith("%PDF", browser.Html);
            Assert.EndsWith("%%EOF\n", browser.Html);
        }

        [Fact]
        public void SearchAppointmentsFiltersByPeriodAndStatus()
        {
            var speciality = Speciality();
            var patient = Patient(DateTime.Now);
            var doctor = Doctor(DateTime.Now, speciality);
            // The appointment created with 4 is expected to show as Cancelled, and the one created
            // with 1 must be filtered out by the status choice.
            var cancelled = Appointment(patient, doctor, speciality, 4, DateTime.Now.AddDays(-2));
            var pending = Appointment(patient, doctor, speciality, 1, DateTime.Now.AddDays(-2));
            var browser = new Browser().SignIn();
            browser.Get("SearchAppointments.aspx");
            var fields = new[] { ContentPrefix + "cbDaySelect", "One week", ContentPrefix + "cbStatusSelect", "Cancelled" };

            browser.AsyncPostBack("Analytic_Stats", ContentPrefix + "btnDaySearch", fields);
            var html = browser.AsyncPostBack("Analytic_Stats", ContentPrefix + "regStatsTimer", fields);

            var row = Row(html, "<td>" + cancelled + "</td>");
            Assert.Contains("<td>Pat" + Mark + " Lee</td>", row);
            Assert.Contains("<td>Cancelled</td>", row);
            Assert.Null(Row(html, "<td>" + pending + "</td>"));
        }

        [Fact]
        public void ProfileShowsTheAdmin()
        {
            var browser = new Browser().SignIn();
            Assert.Contains("<td>" + Browser.Admin + "</td>", browser.Get("ViewProfile.aspx"));
            Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
        }

        [Fact]
        public void TheMenuReachesEveryAdminPage()
        {
            var browser = new Browser().SignIn();
            // Collects the href of every menu item on the Dashboard.
            var links = Regex.Matches(browser.Get("Dashboard.aspx"), "<li><a href=\"([^\"]+)\">").Cast<Match>().Select(m => m.Groups[1].Value).ToList();

            // Both lists are sorted, so menu order does not matter, but a missing, extra or
            // duplicated link makes the counts differ and fails.
            Assert.Equal(AdminPages.Concat(new[] { "Logout.aspx" }).OrderBy(p => p), links.OrderBy(p => p));
            foreach (var page in AdminPages)
            {
                // Signed in, each admin page must answer 200 instead of redirecting.
                browser.Get(page);
                Assert.Equal(HttpStatusCode.OK, browser.Response.StatusCode);
            }
        }
    }
}
