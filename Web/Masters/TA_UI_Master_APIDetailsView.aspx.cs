/*
 * Shows one stored API details record, chosen by the FaceTagrID query string, and offers modify,
 * delete, restore and permanent delete actions on it. Page_Load runs on every request before any
 * click handler: it loads the resources, applies user rights, reloads the record, attaches confirm
 * dialogs and disables deletion when mappings exist. Each action calls InsertAPIDetails with a
 * mode code ("Vw", "D", "R", "PD") and the intLocation_ID set in Page_Load. Restore is also gated
 * by CheckRestoreTerminal and by the terminal count read from the newest license file.
 */
using System;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

   public partial class Masters_TA_UI_Master_APIDetailsView : Base.BasePage
    {
        #region Initializations

        /// <summary>
        /// Supplies the rights lookup used by UserRights.
        /// </summary>
        private Cls_CheckUser objCheckUser = new Cls_CheckUser();       
        private cls_Common objCommon = new cls_Common();
        /// <summary>
        /// Holds the rights row read by UserRights; only its first row is inspected.
        /// </summary>
        DataSet ds_Checkuser = new DataSet();
        string gstrUserGroupName = string.Empty;
        /// <summary>
        /// Shared data access object; every action and the detail load go through it.
        /// </summary>
        TerminalEventData objTerminalEventData = new TerminalEventData();

        /// <summary>
        /// rm and ci are set at the start of Page_Load and used by LoadStrings, the click handlers
        /// and the license check, so none of them can run before Page_Load.
        /// </summary>
        ResourceManager rm;
        CultureInfo ci;
        int EmployeeID;
        int intTerminal_ID;
        /// <summary>
        /// Holds the FaceTagrID value; it is reassigned on every Page_Load, so the click handlers
        /// see it on postbacks too.
        /// </summary>
        int intLocation_ID;
           #endregion


        #region Events

        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is used directly as the resource base name, for example
            // "Resources.Resource_AR", which loadcss also tests for.
            rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
            loadcss();
            
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
            // UserRights runs before the SuperAdmin check so that check can hide Restore and
            // Permanent Delete even when the delete right made them visible; swapping the order
            // would let UserRights show them again.
            UserRights();

            if (Session["UserGroupName"] != null)
            {
                gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
            }
            // A missing session value leaves gstrUserGroupName empty, so that user is also treated
            // as non-SuperAdmin.
            if (gstrUserGroupName != "SuperAdmin")
            {
                lbl_DeleteStatus_Main.Visible = false;
                lbl_DeleteStatus.Visible = false;
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = false;
                
            }

            // A missing FaceTagrID converts to 0, while a non-numeric value throws a
            // FormatException.
            intLocation_ID = Convert.ToInt32(Request.QueryString["FaceTagrID"]);
            // The record is rebound on every request, postbacks included.
            GetTerminalDetails(Convert.ToInt32(Request.QueryString["FaceTagrID"]));
            btn_modify.Focus();
            // The onclick handler returns the confirm result, so choosing Cancel in the browser
            // stops the postback.
            btn_delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "');");
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

            // Disabling the buttons only affects the rendered page; the delete handlers repeat
            // this count before they act.
            int iTerminalCount = objTerminalEventData.GetTerminalMappingCount(intLocation_ID);
            // if iTerminalCount is greater than 0 then terminal is mapped with employee or reader and delet option is not available
            //if iTerminalCount is zero then there is no mapping exists for the terminal so only delete option is available
            if (iTerminalCount > 0)
            {
                btn_delete.Enabled = false;
                btn_PermanentDelete.Enabled = false;
            }


            if (!IsPostBack)
            {
                // The menu setup runs only on the first request, not on postbacks.
                objCommon.menu("Terminal", "224");
            }

        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("TA_UI_Master_Terminal.aspx");
        }

        protected void btn_modify_Click(object sender, EventArgs e)
        {
            // Passes the same record id to the modify page.
            Response.Redirect("TA_UI_Master_APIDetailsModify.aspx?FaceTagrID=" + intLocation_ID);
        }

        protected void btn_delete_Click(object sender, EventArgs e)
        {
            // The count is read again at click time because mappings can change after the page was
            // rendered.
            int iTerminalCount = objTerminalEventData.GetTerminalMappingCount(intLocation_ID);
            // if iTerminalCount is greater than 0 then terminal is mapped with employee or reader and delete option is not available
            //if iTerminalCount is zero then there is no mapping exists for the terminal so only delete option is available
            if (iTerminalCount > 0)
            {
                Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            }
            else
            {
                // Mode "D" marks the record deleted; the unused text fields are sent as empty
                // strings.
                objTerminalEventData.InsertAPIDetails("D", intLocation_ID, "", "", "", "", "", "", "");
                MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
            }
        }

        protected void btn_Restore_Click(object sender, EventArgs e)
        {
            // Any value above zero blocks the restore and only shows a message.
            int iValidFlag = objTerminalEventData.CheckRestoreTerminal(intLocation_ID);

            if (iValidFlag > 0)
            {
                Message(rm.GetString("Message_Cannot_Restore", ci));
            }
            else
            {
                //check wheter the license allowes to restore the record
                bool status = CheckNoOfTerminalForLicense();
                // When status is false, CheckNoOfTerminalForLicense has already registered its own
                // alert, so nothing more is done here.
                if ((status == true))
                {
                    objTerminalEventData.InsertAPIDetails("R", intLocation_ID, "", "", "", "", "", "", "");
                    MessageWithRedirect(rm.GetString("Alert_Terminalrestoredsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
                }
            }
        }
        protected void btn_PermanentDelete_Click(object sender, EventArgs e)
        {
            int iTerminalCount = objTerminalEventData.GetTerminalMappingCount(intLocation_ID);
            // if iTerminalCount is greater than 0 then terminal is mapped with employee or reader and delete option is not available
            //if iTerminalCount is zero then there is no mapping exists for the terminal so only delete option is available
            if (iTerminalCount > 0)
            {
                Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            }
            else
            {
                // Mode "PD" is the permanent delete; it uses the same mapping guard and the same
                // success message as the "D" delete.
                objTerminalEventData.InsertAPIDetails("PD", intLocation_ID, "", "", "", "", "", "", "");
                MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
            }
        }
        #endregion

        #region Methods

        //function to retrieve terminals from license file
        //to check if the license allows restoring the terminal
        private bool CheckNoOfTerminalForLicense()
        {

            DemoVersion ObjDv = new DemoVersion();
            bool status = false;
            
            // Only the last path in the returned array is read. If the folder holds no .lic file,
            // the method falls through to the final return true and the restore proceeds.
            string[] strFiles = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
            int count = strFiles.Length;
            if (count > 0)
            {
                string tx = Convert.ToString(strFiles[count - 1]);

                // The whole file is read into memory before any decryption. Both the reader and
                // the stream are closed.
                FileStream fsLicensefileSource = new FileStream(tx, FileMode.Open);
                StreamReader srLicensefileSource = new StreamReader(fsLicensefileSource);
                string strLicensefileSource = srLicensefileSource.ReadToEnd();
                srLicensefileSource.Close();
                fsLicensefileSource.Close();


                string strDecryptedString = string.Empty;
                // Any decryption exception, or an empty result, registers a script that alerts and
                // sends the browser to Index.aspx, and the method returns false.
                try
                {
                    strDecryptedString = Cryptographys.Cryptography.Decrypt(strLicensefileSource, Base.BasePage.strEncryptionKey);
                    // Decrypt returns an empty string for a file it cannot decrypt.
                    if (strDecryptedString == string.Empty) throw new FormatException();
                }
                catch
                {
                    string target = "<script language='javascript' type='text/javascript'>";
                    target = target + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";

                    target += "location.href='../Index.aspx';";
                    target += " </script>";
                    RegisterStartupScript("AlertLicInfoNotCorrect", target);
                    return false;
                }


                // The terminal limit is the ninth comma-separated field, at index 8, of the text
                // before the first '#'. For example, "a,b,c,d,e,f,g,h,25#x" gives 25. Fewer than
                // nine fields throws an exception that is not caught here.
                string[] strSplitResult = strDecryptedString.Split('#');

                string strClientDetails = Convert.ToString(strSplitResult[0]);

                // string delimited License key
                string[] gstrClientDetails = strClientDetails.Split(',');

                int NoOfTerminal = Convert.ToInt32(gstrClientDetails[8]);
                // RestoreCheckTerminalCreation decides whether the limit allows one more terminal.
                // On false, only an alert is registered, with no redirect.
                status = ObjDv.RestoreCheckTerminalCreation( "License", NoOfTerminal);
                if (status == true)
                {
                    return true;
                }
                else
                {
                    string gstrSecuritys = "<script language='javascript' type='text/javascript'>";
                    gstrSecuritys = gstrSecuritys + "alert('" + rm.GetString("Alert_LicensenotallowtoRestoreTerminal", ci) + "');";
                    gstrSecuritys += " </script>";

                    RegisterStartupScript("setScript", gstrSecuritys);

                    return false;
                }


            }
            // Reached only when no license file exists.
            return true;
        }

        // to bind values of the API details to the controls
        private void GetTerminalDetails(int intFacetagrId)
        {
            DataSet ds = new DataSet();
            // Mode "Vw" returns the record. Only the first row of the first table is bound, and
            // with no row the controls keep their markup values.
            ds = objTerminalEventData.InsertAPIDetails("Vw", intFacetagrId, "", "", "", "", "","","");

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The controls keep their terminal-style names but are filled from the API
                // columns: ClientID, TagNames, SecretKey and CollectionName.
                lbl_TerReaderID.Text = Convert.ToString(ds.Tables[0].Rows[0]["ClientID"]);
                lbl_TerminalName.Text = Convert.ToString(ds.Tables[0].Rows[0]["TagNames"]);
                lbl_TerminalDescription.Text = Convert.ToString(ds.Tables[0].Rows[0]["SecretKey"]);
                lbl_RawDataFormat.Text = Convert.ToString(ds.Tables[0].Rows[0]["CollectionName"]);
                txt_FromTime.Text = Convert.ToString(ds.Tables[0].Rows[0]["StartTime"]);
                txt_ToTime.Text = Convert.ToString(ds.Tables[0].Rows[0]["EndTime"]);
                txt_Version.Text = Convert.ToString(ds.Tables[0].Rows[0]["VersionNumber"]);

            }
        }

        #region loadStrings

        /// <summary>
        /// The field captions are fixed English text, while the status label and the buttons come
        /// from the resources. The ci parameter hides the field of the same name.
        /// </summary>
        private void LoadStrings(CultureInfo ci)
        {
            lbl_TerminalId.Text = "Client Id";
            lbl_TerminalName1.Text = "Tag Names";
            lbl_TerminalDescription1.Text = "Secret key";
            lbl_RawDataFormat1.Text = "Collection Name";
            lblVersion.Text = "Version No";
            lblToTime.Text = "To Time";
            lblFromTime.Text = "From Time";

            lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);

            btn_modify.Text = rm.GetString("btn_Modify", ci);
            // The non-breaking spaces pad the text away from the button's icon.
            btn_delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
            btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
            btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
            btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        }
        #endregion

        #region CheckUserRights

        /// <summary>
        /// Screen id 10 is checked for the user group taken from the session.
        /// </summary>
        private void UserRights()
        {
            //checks whether the logged in user has view/create.. rights.
            ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");

            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                // A null or non-1 viewPrv sends the user back to the terminal list.
                // Response.Redirect ends the response, so the checks below do not run.
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
                    Response.Redirect("TA_UI_Master_Terminal.aspx");

                //if modify previlege enable the modify option
                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    btn_modify.Visible = true;
                }
                else
                {
                    btn_modify.Visible = false;

                }
                //if delete previlege enable the delete option
                if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value) && ((Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"])) == 1))
                {
                    btn_delete.Visible = true;
                    btn_PermanentDelete.Visible = true;
                    btn_Restore.Visible = true;

                }
                else
                {
                    btn_delete.Visible = false;
                    btn_PermanentDelete.Visible = false;
                    btn_Restore.Visible = false;

                }
            }
            else
            {
                // With no rights row at all, the user is sent to the landing page.
                Response.Redirect("MasterLandingPage.aspx");
            }
        }
        #endregion


        /// <summary>
        /// Sets the page direction from the "Direction" resource and picks the matching stylesheet
        /// set.
        /// </summary>
        private void loadcss()
        {
            string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;

           
            htmTerminal.Attributes.Add("dir", rm.GetString("Direction", ci));


            // Only the "Resources.Resource_AR" base name gets the RTL stylesheets; every other
            // value gets the LTR set. fonts.css is the same in both.
            if (strCultureName == "Resources.Resource_AR")
            {

                stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
                stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
                styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
                stylecustom.Href = "../dist/css/custom-rtl.css";
                stylefonts.Href = "../dist/css/fonts.css";

            }


            else
            {
                stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
                stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
                styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
                stylecustom.Href = "../dist/css/custom.css";
                stylefonts.Href = "../dist/css/fonts.css";
            }
        }
        #endregion
    }
