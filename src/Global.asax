<%@ Application Language="C#" %>
<script runat="server">
    void Session_Start(object sender, EventArgs e)
    {
        Session["LangID"] = System.Web.Configuration.WebConfigurationManager.AppSettings["LangID"];
    }
</script>
