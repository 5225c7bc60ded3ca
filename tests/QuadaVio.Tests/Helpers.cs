/*
 * Supports the database and browser tests. DbTest writes rows straight into the database named by
 * the program's EF connection, records each table and new id, and deletes those rows newest first
 * on Dispose; its builders put the per-test Mark into names, emails and paths. Browser drives the
 * site over HTTP, keeping cookies and sending back the last response's hidden form fields on each
 * postback. Parallel runs are off for the whole assembly, because tests share one database and
 * compare counts taken before and after their inserts.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaVio.Tests
{
    /// <summary>
    /// Inserts the rows a test needs, with parameters, into the database the program uses, and
    /// deletes them again afterwards.
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        /// <summary>
        /// Takes the EF connection string from the configuration and keeps only its provider part,
        /// the plain MySQL connection string.
        /// </summary>
        public static readonly string ConnectionString = new EntityConnectionStringBuilder(
            ConfigurationManager.ConnectionStrings["RalvorioDBEntities"].ConnectionString).ProviderConnectionString;

        /// <summary>
        /// Primary-key column for each table, used by Dispose; a table passed to Add but missing
        /// here makes Dispose throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            { "tblPatients", "PatientId" }, { "tblDoctors", "DoctorId" }, { "tblProfessionals", "ProfId" },
            { "tblSpecialities", "SpecialityId" }, { "tblUsers", "UserId" }, { "tblFileUploads", "FileUploadId" },
            { "tblAppointments", "AppointId" },
        };

        /// <summary>
        /// Ten hex characters of a new Guid, fresh for each test instance, so this test's rows can
        /// be told apart from all others.
        /// </summary>
        protected readonly string Mark = Guid.NewGuid().ToString("N").Substring(0, 10);
        private readonly List<Tuple<string, long>> added = new List<Tuple<string, long>>();
        /// <summary>
        /// Counter appended to each email so the rows of one test differ, e.g. pat{Mark}1 then
        /// pat{Mark}2; this lets Files match exactly one doctor to one user by email.
        /// </summary>
        private int rows;

        protected long Add(string table, object row)
        {
            // Each property name of the anonymous object serves as both column name and parameter
            // name, so it must match the column exactly; values travel only as parameters.
            var columns = row.GetType().GetProperties();
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand("INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => c.Name))
                + ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c.Name)) + ")", conn))
            {
                foreach (var c in columns) cmd.Parameters.AddWithValue(c.Name, c.GetValue(row));
                conn.Open();
                cmd.ExecuteNonQuery();
                // The new auto-increment id is recorded before returning, so Dispose removes the
                // row even if the test fails afterwards.
                added.Add(Tuple.Create(table, cmd.LastInsertedId));
                return cmd.LastInsertedId;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                // Arguments bind to @p0, @p1 and so on, in order; ExecuteScalar gives the first
                // column of the first row, or null when there is no row.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        protected long Patient(DateTime created, bool status = true)
        {
            return Add("tblPatients", new { FirstName = "Pat" + Mark, LastName = "Lee", Gender = "F", DOB = new DateTime(1990, 5, 1), Address1 = "1 Elm", Address2 = "St", Location = "Accra", MobileNo = "555", EmailId = "pat" + Mark + ++rows + "@x.example", BloodGroup = "O+", Height = "170", Weight = "60", HIVStatus = "Negative", Status = status, CreatedDate = created });
        }

        protected long Doctor(DateTime created, long speciality, bool status = true, bool approved = false)
        {
            return Add("tblDoctors", new { FirstName = "Doc" + Mark, LastName = "Ade", Gender = "M", DOB = new DateTime(1980, 1, 2), Address1 = "2 Oak", Address2 = "Rd", Location = "Kumasi", Experience = 12, PrimaryHealthFacility = "Clinic", SpecialityId = speciality, MCDNNo = "MC1", MobileNo = "556", EmailID = "doc" + Mark + ++rows + "@x.example", Status = status, ApprovedState = approved, CreatedDate = created });
        }

        protected long Herbal(DateTime created, bool status = true)
        {
            return Add("tblProfessionals", new { FirstName = "Herb" + Mark, LastName = "Oti", Gender = "F", DOB = new DateTime(1975, 3, 4), Address1 = "3 Ash", Address2 = "Ln", Location = "Tamale", Country = "Ghana", MobileNo = "557", EmailId = "herb" + Mark + ++rows + "@x.example", AssociationNo = "AS9", Status = status, CreatedDate = created });
        }

        protected long Speciality()
        {
            return Add("tblSpecialities", new { SpecialityName = "Spec" + Mark });
        }

        protected void Files(long doctorId, int count)
        {
            // Links a doctor to uploads as tblUser describes: a tblUsers row whose UserName is the
            // doctor's email, then count uploads with that user as UploaderId, with paths ending
            // -1.pdf up to -count.pdf.
            var email = Scalar("SELECT EmailID FROM tblDoctors WHERE DoctorId = @p0", doctorId);
            var user = Add("tblUsers", new { UserName = email, UserTypeId = 2 });
            for (int i = 1; i <= count; i++)
                Add("tblFileUploads", new { UploaderId = user, UserTypeId = 2, FilePath = "/docs/" + Mark + "-" + i + ".pdf", UploadedDate = DateTime.Now });
        }

        protected long Appointment(long patient, long doctor, long speciality, int statusId, DateTime created)
        {
            // ScheduledDate is always two days after CreatedDate; the appointment summary test
            // checks this offset.
            return Add("tblAppointments", new { PatientId = patient, DoctorId = doctor, SpecialityId = speciality, ScheduledDate = created.AddDays(2), StatusId = statusId, CreatedDate = created });
        }

        public void Dispose()
        {
            // Newest first, so uploads and appointments are deleted before the users, doctors,
            // patients and specialities they point at.
            foreach (var row in Enumerable.Reverse(added))
                Scalar("DELETE FROM " + row.Item1 + " WHERE " + Keys[row.Item1] + " = @p0", row.Item2);
        }
    }

    /// <summary>
    /// Talks to the started site as a browser does: keeps the session cookie and posts back with
    /// the page's hidden fields.
    /// </summary>
    public sealed class Browser
    {
        public const string Admin = "admin@portal.example";
        public const string Password = "<ADMIN_PASSWORD>";
        public const string ContentPrefix = "ctl00$ContentPlaceHolder1$";
        /// <summary>
        /// Paths are appended with no separator, so a QUADAVIO_SITE value must end with a slash.
        /// </summary>
        private static readonly string Root = Environment.GetEnvironmentVariable("QUADAVIO_SITE") ?? "http://127.0.0.1:8081/";

        /// <summary>
        /// The cookie container keeps the session across requests; with redirects off, a redirect
        /// stays in Response and Location shows its target.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        private string page;
        private Dictionary<string, string> hidden = new Dictionary<string, string>();

        public HttpResponseMessage Response { get; private set; }
        public byte[] Body { get; private set; }
        public string Html { get; private set; }
        public string Location { get { return Response.Headers.Location == null ? null : Response.Headers.Location.ToString(); } }

        public string Get(string path)
        {
            page = path;
            return Read(client.GetAsync(Root + path).Result);
        }

        public string PostBack(string target, params string[] fields)
        {
            // Posts to the path of the last Get. Fields come as name and value pairs and override
            // the copied hidden fields, and an odd count throws on the missing value. A null
            // target becomes an empty __EVENTTARGET, as for a plain button submit.
            var form = new Dictionary<string, string>(hidden);
            form["__EVENTTARGET"] = target ?? "";
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            var request = new HttpRequestMessage(HttpMethod.Post, Root + page) { Content = new FormUrlEncodedContent(form) };
            // The header asks ASP.NET AJAX for a delta response instead of a full page.
            if (form.ContainsKey("__ASYNCPOST")) request.Headers.Add("X-MicrosoftAjax", "Delta=true");
            return Read(client.SendAsync(request).Result);
        }

        /// <summary>
        /// A partial postback of an UpdatePanel, as the page's script sends it for a timer tick or
        /// a click inside the panel.
        /// </summary>
        public string AsyncPostBack(string panel, string target, params string[] fields)
        {
            // The ScriptManager field carries the panel and the target joined by a pipe, with only
            // the panel given ContentPrefix; __ASYNCPOST marks the request as partial.
            return PostBack(target, fields.Concat(new[] { ContentPrefix + "ScriptManager1", ContentPrefix + panel + "|" + target, "__ASYNCPOST", "true" }).ToArray());
        }

        public Browser SignIn()
        {
            // The first Get supplies the page path and the hidden fields that the login post must
            // send back.
            Get("PortalHome.aspx");
            PostBack(null, "txtUsername", Admin, "txtpwd", Password, "LoginButton", "Sign in");
            return this;
        }

        private string Read(HttpResponseMessage response)
        {
            Response = response;
            Body = response.Content.ReadAsByteArrayAsync().Result;
            Html = System.Text.Encoding.UTF8.GetString(Body);
            // A full page matches hidden inputs whose names start with two underscores, in this
            // exact attribute order. When any match, they replace the whole set and are
            // HTML-decoded.
            var fields = Regex.Matches(Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"");
            if (fields.Count > 0)
                hidden = fields.Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // A delta response carries hidden fields as |hiddenField|name|value| segments; these
            // update single entries without clearing the rest and are not decoded.
            foreach (Match m in Regex.Matches(Html, "\\|hiddenField\\|(__\\w+)\\|([^|]*)\\|"))
                hidden[m.Groups[1].Value] = m.Groups[2].Value;
            return Html;
        }
    }
}
