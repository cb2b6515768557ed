/*
 * Creates or edits a permission group record together with its two name records, one per language
 * ID (1 and 2). Every request opens a MySQL connection through connectDB, and Page_Unload closes
 * it; all service calls share that connection. When Session LangID is set, Page_Load relabels the
 * controls from a language XML file. On the first load it also fills the form according to the
 * "page" query value ("add" or "edit"). btnSubmit_Click builds one group model and two name models
 * from the form, then inserts or updates them through the two services and redirects to
 * listPermissionGroup.aspx.
 */
#region NameSpace

using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using ClsModel;
using ClsService;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using System.Data.Common;
using pRoMiSeLanguage;
using System.IO;
#endregion

public class Preferences_addPermissionGroup : System.Web.UI.Page
{
    #region Controls

    protected Label Label1;
    protected Label Label2;
    protected TextBox txtPermissionGroupID;
    protected Label lbTextID;
    protected Label Label3;
    protected TextBox txtNameEn;
    protected Label Label4;
    protected TextBox txtNameTh;
    protected Label Label5;
    protected TextBox txtOrderNo;
    protected Label Label7;
    protected RadioButton radioEnable;
    protected RadioButton radioDisable;
    protected Button btnSubmit;
    protected HtmlInputButton btnCancel;
    protected Label Label6;
    protected HtmlForm frmAddPermissionGroup;

    #endregion

    #region Services

    /// <summary>
    /// db and conn are passed to every service call below; conn is replaced by the connection that
    /// connectDB opens on each load.
    /// </summary>
    CDBUtil db = new CDBUtil();
    MySqlConnection conn = new MySqlConnection();

    PermissionGroupService groupService = new PermissionGroupService();
    PermissionGroupNameService groupNameService = new PermissionGroupNameService();

    #endregion

    #region Protected Methods

    /// <summary>
    /// Reads DBServer and DBName from appSettings. If either key is absent, the indexer returns
    /// null and ToString throws before any connection is made.
    /// </summary>
    protected void connectDB()
    {
        String DBServer = "";
        String DBName = "";

        DBServer = System.Web.Configuration.WebConfigurationManager.AppSettings["DBServer"].ToString();
        DBName = System.Web.Configuration.WebConfigurationManager.AppSettings["DBName"].ToString();

        conn = db.EstablishConnection(DBServer, DBName);
    }

    /// <summary>
    /// With no LangID in session, nothing is labelled or filled. page "del" and a missing page
    /// value also leave the form empty. Each create* method re-reads the group from the database on
    /// its own.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        connectDB();

        if (Session["LangID"] != null)
        {
            callLanguageXml();

            if (!Page.IsPostBack)
            {
                if (Request.QueryString.Get("page") != null)
                {
                    String page = Request.QueryString.Get("page");

                    if (page != "del")
                    {
                        createPermissionGroupID(page);
                        createTxtPermissionGroupNameEn(page);
                        createTxtPermissionGroupNameTh(page);
                        createTxtPermissionGroupOrderNo(page);
                        createRadioActivated(page);

                        if (page == "edit")
                        {
                            // In edit mode the ID box is locked, so the submit handler converts
                            // the ID of the group that was loaded.
                            this.txtPermissionGroupID.Enabled = false;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Releases the connection opened in Page_Load once the request finishes.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
    }

    /// <summary>
    /// For "add", the ID box is prefilled with the current maximum group ID plus one; for example,
    /// a maximum of 7 gives 8. For "edit", the ID comes from the "id" query value, and a missing
    /// value means 0. If no group is found, Response.Redirect ends the request, so the index on the
    /// next step is not reached.
    /// </summary>
    protected void createPermissionGroupID(String page)
    {
        List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();

        if (page == "add")
        {
            listPermissionGroup = groupService.getMaxPermissionGroupID(db, conn);
            this.txtPermissionGroupID.Text = (listPermissionGroup[0].PermissionGroupID + 1).ToString();
        }
        else if (page == "edit")
        {
            int editPermissionGroupID = 0;

            if (Request.QueryString.Get("id") != null)
            {
                editPermissionGroupID = Convert.ToInt32(Request.QueryString.Get("id"));
            }

            listPermissionGroup = groupService.getPermissionGroup(db, conn, editPermissionGroupID);

            if (listPermissionGroup.Count == 0)
            {
                Response.Redirect("listPermissionGroup.aspx");
            }

            this.txtPermissionGroupID.Text = listPermissionGroup[0].PermissionGroupID.ToString();
        }
    }

    /// <summary>
    /// Runs only after createPermissionGroupID has redirected away from unknown IDs, so index 0 of
    /// the group list exists here. Takes the first name row for language ID 1.
    /// </summary>
    protected void createTxtPermissionGroupNameEn(String page)
    {
        if (page == "edit")
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();
            List<ClsPermissionGroupNameModel> listPermissionGroupName = new List<ClsPermissionGroupNameModel>();

            int editPermissionGroupID = 0;

            if (Request.QueryString.Get("id") != null)
            {
                editPermissionGroupID = Convert.ToInt32(Request.QueryString.Get("id"));
            }

            listPermissionGroup = groupService.getPermissionGroup(db, conn, editPermissionGroupID);

            listPermissionGroupName = groupNameService.getPermissionGroupNameByPermissionGroupID(db, conn, listPermissionGroup[0].PermissionGroupID, 1);

            this.txtNameEn.Text = listPermissionGroupName[0].PermissionGroupName;
        }
    }

    /// <summary>
    /// Same lookup as the method above, but for language ID 2, filling txtNameTh.
    /// </summary>
    protected void createTxtPermissionGroupNameTh(String page)
    {
        if (page == "edit")
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();
            List<ClsPermissionGroupNameModel> listPermissionGroupName = new List<ClsPermissionGroupNameModel>();

            int editPermissionGroupID = 0;

            if (Request.QueryString.Get("id") != null)
            {
                editPermissionGroupID = Convert.ToInt32(Request.QueryString.Get("id"));
            }


            listPermissionGroup = groupService.getPermissionGroup(db, conn, editPermissionGroupID);

            listPermissionGroupName = groupNameService.getPermissionGroupNameByPermissionGroupID(db, conn, listPermissionGroup[0].PermissionGroupID, 2);

            this.txtNameTh.Text = listPermissionGroupName[0].PermissionGroupName;
        }
    }

    /// <summary>
    /// In edit mode this shows the stored order number; otherwise the order box starts at "0".
    /// </summary>
    protected void createTxtPermissionGroupOrderNo(String page)
    {
        if (page == "edit")
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();

            int editPermissionGroupID = 0;

            if (Request.QueryString.Get("id") != null)
            {
                editPermissionGroupID = Convert.ToInt32(Request.QueryString.Get("id"));
            }

            listPermissionGroup = groupService.getPermissionGroup(db, conn, editPermissionGroupID);

            this.txtOrderNo.Text = listPermissionGroup[0].PermissionGroupOrder.ToString();
        }
        else
        {
            this.txtOrderNo.Text = "0";
        }
    }

    /// <summary>
    /// A Deleted value of 0 checks the enable radio and any other value checks disable. Non-edit
    /// pages default to enabled.
    /// </summary>
    protected void createRadioActivated(String page)
    {
        if (page == "edit")
        {
            List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();

            int editPermissionGroupID = 0;

            if (Request.QueryString.Get("id") != null)
            {
                editPermissionGroupID = Convert.ToInt32(Request.QueryString.Get("id"));
            }

            listPermissionGroup = groupService.getPermissionGroup(db, conn, editPermissionGroupID);

            if (listPermissionGroup[0].Deleted == 0)
            {
                this.radioEnable.Checked = true;
                this.radioDisable.Checked = false;
            }
            else
            {
                this.radioEnable.Checked = false;
                this.radioDisable.Checked = true;
            }
        }
        else
        {
            this.radioEnable.Checked = true;
            this.radioDisable.Checked = false;
        }
    }

    /// <summary>
    /// Assembles the models from the form and then branches on the "page" query value. Any other
    /// value, including an empty one, builds the models but writes nothing and stays on the page.
    /// Returns early if page validators failed.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        ClsPermissionGroupModel permissionGroup = new ClsPermissionGroupModel();
        ClsPermissionGroupNameModel permissionGroupNameEn = new ClsPermissionGroupNameModel();
        ClsPermissionGroupNameModel permissionGroupNameTh = new ClsPermissionGroupNameModel();

        List<ClsPermissionGroupModel> listPermissionGroup = new List<ClsPermissionGroupModel>();
        List<ClsPermissionGroupNameModel> listPermissionGroupNameEn = new List<ClsPermissionGroupNameModel>();
        List<ClsPermissionGroupNameModel> listPermissionGroupNameTh = new List<ClsPermissionGroupNameModel>();

        List<ClsPermissionGroupModel> listMaxPermissionGroupID = new List<ClsPermissionGroupModel>();

        String page = "";
        int maxPermissionGroupNameEnID = 0;
        int maxPermissionGroupNameThID = 0;
        int permissionGroupID = 0;

        if (!Page.IsValid)
        {
            return;
        }

        // An empty ID box falls back to the maximum ID plus one, the same rule
        // createPermissionGroupID uses for "add".
        if(this.txtPermissionGroupID.Text != "")
        {
            permissionGroupID = Convert.ToInt32(this.txtPermissionGroupID.Text);
        }
        else
        {
            listMaxPermissionGroupID = groupService.getMaxPermissionGroupID(db, conn);
            permissionGroupID = listMaxPermissionGroupID[0].PermissionGroupID + 1;
        }

        if (Request.QueryString.Get("page") != null)
        {
            page = Request.QueryString.Get("page");
        }  

        permissionGroup.PermissionGroupID = permissionGroupID;

        if (this.txtOrderNo.Text != "")
        {
            permissionGroup.PermissionGroupOrder = Convert.ToInt32(this.txtOrderNo.Text);
        }
        else
        {
            permissionGroup.PermissionGroupOrder = 0;
        }

        // If neither radio is checked, Deleted keeps whatever default ClsPermissionGroupModel
        // gives it.
        if (this.radioEnable.Checked)
        {
            permissionGroup.Deleted = 0;
        }
        else if (this.radioDisable.Checked)
        {
            permissionGroup.Deleted = 1;
        }

        // Both name models point at the same group ID and differ only in name text and language
        // ID.
        permissionGroupNameEn.PermissionGroupID = permissionGroupID;
        permissionGroupNameEn.PermissionGroupName = this.txtNameEn.Text;
        permissionGroupNameEn.LangID = 1;

        permissionGroupNameTh.PermissionGroupID = permissionGroupID;
        permissionGroupNameTh.PermissionGroupName = this.txtNameTh.Text;
        permissionGroupNameTh.LangID = 2;

        // New name IDs are taken after the current maximum name ID: plus one for language 1 and
        // plus two for language 2. For example, a maximum of 20 gives 21 and 22. In edit mode
        // these IDs stay unset.
        if (page == "add")
        {
            List<ClsPermissionGroupNameModel> listMaxPermissionGroupNameID = new List<ClsPermissionGroupNameModel>();
            listMaxPermissionGroupNameID = groupNameService.getMaxPermissionGroupNameID(db, conn);

            maxPermissionGroupNameEnID = listMaxPermissionGroupNameID[0].PermissionGroupNameID + 1;
            maxPermissionGroupNameThID = listMaxPermissionGroupNameID[0].PermissionGroupNameID + 2;

            permissionGroupNameEn.PermissionGroupNameID = maxPermissionGroupNameEnID;
            permissionGroupNameTh.PermissionGroupNameID = maxPermissionGroupNameThID;
        }

        // The services take lists, so each model is wrapped in its own one-item list.
        listPermissionGroup.Add(permissionGroup);
        listPermissionGroupNameEn.Add(permissionGroupNameEn);
        listPermissionGroupNameTh.Add(permissionGroupNameTh);

        // An ID that already exists blocks the insert and shows a message next to the ID box
        // instead. On insert, the group row is written before its two name rows.
        if (page == "add")
        {
            listMaxPermissionGroupID = groupService.getPermissionGroup(db, conn, permissionGroupID);

            if (listMaxPermissionGroupID.Count == 0)
            {
                groupService.insertPermissionGroup(db, conn, listPermissionGroup);
                groupNameService.insertPermissionGroupName(db, conn, listPermissionGroupNameEn);
                groupNameService.insertPermissionGroupName(db, conn, listPermissionGroupNameTh);

                Response.Redirect("listPermissionGroup.aspx");
            }
            else
            {
                this.lbTextID.Text = "Duplicate ID!!!";
            }
            
        }
        else if (page == "edit")
        {
            // The edit path does not check that the group exists; it writes the group, then both
            // names, and redirects.
            groupService.updatePermissionGroup(db, conn, listPermissionGroup);
            groupNameService.updatePermissionGroupName(db, conn, listPermissionGroupNameEn);
            groupNameService.updatePermissionGroupName(db, conn, listPermissionGroupNameTh);

            Response.Redirect("listPermissionGroup.aspx");
        }
    }

    /// <summary>
    /// Loads the UI texts from Resources\Language05.xml under the application's physical path,
    /// selected by the key 40015 and the session language ID. The list is read by position, so the
    /// first eight entries must arrive in the order the assignments below expect: submit, cancel,
    /// then Label1 through Label6.
    /// </summary>
    protected void callLanguageXml()
    {
        String File_Name = null;
        String File_FullPath = null;
        int LangID;

        // The session value is converted with Convert.ToInt32, so it must hold something
        // convertible to an integer.
        LangID = Convert.ToInt32(Session["LangID"]);

        // Path

        File_Name = "Language05.xml";
        File_FullPath = Request.PhysicalApplicationPath;
        File_FullPath += "\\Resources\\";
        File_FullPath += File_Name;

        List<Language_Data> LangInfo = new List<Language_Data>();

        LangInfo = pRoMiSeLanguage.pRoMiSeLanguage.ListLangInfo(40015,-1,-1,LangID,File_FullPath);

        this.btnSubmit.Text = LangInfo[0].Lang;
        this.btnCancel.Value = LangInfo[1].Lang;
        this.Label1.Text = LangInfo[2].Lang;
        this.Label2.Text = LangInfo[3].Lang;
        this.Label3.Text = LangInfo[4].Lang;
        this.Label4.Text = LangInfo[5].Lang;
        this.Label5.Text = LangInfo[6].Lang;
        this.Label6.Text = LangInfo[7].Lang;
        
    }
    #endregion
}
