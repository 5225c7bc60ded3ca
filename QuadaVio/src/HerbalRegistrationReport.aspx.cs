/*
 * Shows an admin report of herbal registrations for a chosen period, in a grid or as an
 * Excel-readable HTML or PDF download. The search button turns on the timer and shows the loader.
 * The timer's next tick loads rows for the drop-down's choice and turns itself off. GetFinalDate
 * gives the start date. Each load asks CommonHelper for registrations from that date at 00:00:00
 * through today at 23:59:59. The downloads build a separate GridView, render it and end the
 * response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using QuadaVio.BAL;
using System.Text;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html;
using System.Xml;

namespace QuadaVio
{
    public partial class HerbalRegistrationReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a session the user is sent to the login page. A session with any user
                // name other than the fixed admin one is logged out.
                if (Session["UserName"] != null)
                {
                    if (Session["UserName"].ToString() != "admin@portal.example")
                    {
                        Response.Redirect("Logout.aspx");
                    }

                    if (!Page.IsPostBack)
                    {

                    }
                }
                else
                {
                    Response.Redirect("PortalHome.aspx");
                }
            }
            catch (Exception Ex)
            {

            }
        }

        protected void regStatsTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is switched off first, so each search click gives one tick even if the
                // load throws.
                regStatsTimer.Enabled = false;
                GetHerbalRegistrations(cbDaySelect.SelectedValue);
                regStatsTimer.Enabled = false;
                imgLoader.Visible = false;
            }
            catch (Exception Ex)
            {
                imgLoader.Visible = false;
                // The alert is registered under a fixed key, so a second script with this key in
                // the same response is not added.
                ScriptManager.RegisterStartupScript(this, GetType(), "err_msg", "alert('The report could not be loaded.');", true);
            }
        }

        protected void btnDaySearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The load itself waits for the timer's postback, so the loader image can show
                // while it runs.
                regStatsTimer.Enabled = true;
                imgLoader.Visible = true;
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Returns the start date as yyyy-MM-dd. Any value that is not listed falls through to
        /// today. For example, "Three days" steps back 2 days and "One Month" steps back 30 days.
        /// </summary>
        private string GetFinalDate(string strOption)
        {
            string strFromDate;

            DateTime currDate = DateTime.Now;

            // This is the value returned when nothing below matches and when the catch runs.
            strFromDate = currDate.ToString("yyyy-MM-dd");

            try
            {
                // The comparison is ordinal and case-sensitive. "Two days" steps back one day, so
                // yesterday and today are both covered.
                if (strOption == "Two days")
                {
                    currDate = DateTime.Now;
                    currDate = currDate.AddDays(-1);
                    strFromDate = currDate.ToString("yyyy-MM-dd");
                }
                else if (strOption == "Three days")
                {
                    currDate = DateTime.Now;
                    currDate = currDate.AddDays(-2);
                    strFromDate = currDate.ToString("yyyy-MM-dd");
                }
                else if (strOption == "One week")
                {
                    currDate = DateTime.Now;
                    // Seven days back plus today gives an eight-day span.
                    currDate = currDate.AddDays(-7);
                    strFromDate = currDate.ToString("yyyy-MM-dd");
                }
                else if (strOption == "One Month")
                {
                    currDate = DateTime.Now;
                    // The step is a fixed 30 days, not a calendar month.
                    currDate = currDate.AddDays(-30);
                    strFromDate = currDate.ToString("yyyy-MM-dd");
                }
            }
            catch (Exception Ex)
            {
                currDate = DateTime.Now;
                strFromDate = currDate.ToString("yyyy-MM-dd");
            }

            return strFromDate;
        }

        private void GetHerbalRegistrations(string strOption)
        {
            CommonHelper objCH = new CommonHelper();

            string strToDate = DateTime.Now.ToString("yyyy-MM-dd");

            // For "One week", the range runs from seven days ago at 00:00:00 to today at 23:59:59,
            // after the strings are parsed back into DateTime.
            List<BAL_HerbalRegInfo> lstRegInfo = objCH.Herbal_GetRegistrationReport(Convert.ToDateTime(GetFinalDate(strOption) + " 00:00:00"), Convert.ToDateTime(strToDate + " 23:59:59"));

            // A null list leaves the earlier rows in the grid.
            if (lstRegInfo != null)
            {
                gvRegistrationSummary.DataSource = lstRegInfo;
                gvRegistrationSummary.DataBind();
            }

            imgLoader.Visible = false;
        }

        protected void btnExcelDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The buffered response is cleared so that only the table goes out. The .xls file
                // is HTML that a spreadsheet program reads.
                Response.Clear();
                Response.Buffer = true;
                Response.AddHeader("content-disposition", "attachment;filename=HerbalRegistrationReport.xls");
                Response.Charset = "";
                Response.ContentType = "application/vnd.ms-excel";
                StringWriter sw = new StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(sw);

                GridView gv = new GridView();
                // The header row is kept for a period with no rows, so the file is never empty.
                gv.ShowHeaderWhenEmpty = true;

                CommonHelper objCH = new CommonHelper();

                string strToDate = DateTime.Now.ToString("yyyy-MM-dd");

                List<BAL_HerbalRegInfo> lstRegInfo = objCH.Herbal_GetRegistrationReport(Convert.ToDateTime(GetFinalDate(cbDaySelect.SelectedValue) + " 00:00:00"), Convert.ToDateTime(strToDate + " 23:59:59"));

                // When the list is null, no binding happens and HeaderRow is null below, so the
                // catch writes the error text.
                if (lstRegInfo != null)
                {
                    gv.DataSource = lstRegInfo;
                    gv.DataBind();
                }
                //To Export all pages
                gv.AllowPaging = false;

                //Style for column headers
                gv.HeaderRow.Style.Add("background-color", "#FFFFFF");
                gv.RenderControl(hw);

                Response.Output.Write(sw.ToString());
                Response.Flush();
            }
            catch (Exception Ex)
            {
                // A failed export sends this line instead of an empty attachment.
                Response.ClearHeaders();
                Response.ClearContent();
                Response.Write("The report could not be exported.");
            }
            finally
            {
                // Runs after both the file and the error text, so no page markup follows either of
                // them.
                Response.End();
            }
        }

        protected void btnPdfDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The rows are read again from CommonHelper rather than taken from
                // gvRegistrationSummary.
                GridView gv = new GridView();
                // The header row is kept for a period with no rows, so the file is never empty.
                gv.ShowHeaderWhenEmpty = true;

                CommonHelper objCH = new CommonHelper();

                string strToDate = DateTime.Now.ToString("yyyy-MM-dd");

                List<BAL_HerbalRegInfo> lstRegInfo = objCH.Herbal_GetRegistrationReport(Convert.ToDateTime(GetFinalDate(cbDaySelect.SelectedValue) + " 00:00:00"), Convert.ToDateTime(strToDate + " 23:59:59"));

                if (lstRegInfo != null)
                {
                    gv.DataSource = lstRegInfo;
                    gv.DataBind();
                }

                // Clearing after the data load throws away earlier buffered output before the PDF
                // is written.
                Response.Clear();
                StringBuilder sb = new StringBuilder();

                StringWriter sw = new StringWriter(sb);
                HtmlTextWriter htmlTextWriter = new HtmlTextWriter(sw);

                gv.RenderControl(htmlTextWriter);

                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment; filename=HerbalRegistrationReport.pdf");

                // A4 with 10-point margins on the left, right and top, and none at the bottom.
                Document pdfDoc = new Document(PageSize.A4, 10f, 10f, 10f, 0f);
                PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
                pdfDoc.Open();
                // The grid HTML is parsed as XML, so it must be well-formed, and DTDs are refused.
                // HtmlParser turns the table into PDF content.
                XmlTextReader xmlTxtReader = new XmlTextReader(new StringReader(sb.ToString()));
                xmlTxtReader.DtdProcessing = DtdProcessing.Prohibit;
                HtmlParser.Parse(pdfDoc, xmlTxtReader);
                // Closing finishes the PDF on Response.OutputStream before the flush.
                pdfDoc.Close();
                sw.Close();

                Response.Flush();
                Response.End(); 
            }
            catch (Exception Ex)
            {

            }
            finally
            {
                Response.End();
            }
        }
    }
}
