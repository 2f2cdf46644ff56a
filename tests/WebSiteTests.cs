/*
 * Checks sign-in redirects, the Generic masters captions and the getLevel XML lookup against the
 * running site through Browser. The resource test reads the expected captions from Resource.resx
 * instead of fixing the text. The level test seeds its own tree and checks that only direct
 * children come back.
 */
using System.Xml.Linq;

// Sign-in, the resources and the level lookup of the site.
[Collection("web")]
public class WebSiteTests
{
    [Fact]
    public void SignInReachesTheLandingPageOnlyWithTheRightPassword()
    {
        var browser = new Browser();
        // An anonymous request for a protected page ends on Index.aspx.
        browser.Get("Masters/MasterLandingPage.aspx");
        Assert.EndsWith("/Index.aspx", browser.Url.AbsolutePath);

        // The same browser is reused, so the later successful sign-in shows the failed attempt
        // leaves nothing behind.
        browser.SignIn("admin", "wrong");
        Assert.EndsWith("/Index.aspx", browser.Url.AbsolutePath);
        Assert.Contains("The user name or password is not correct.", browser.Html);

        browser.SignIn();
        Assert.EndsWith("/Masters/MasterLandingPage.aspx", browser.Url.AbsolutePath);
        Assert.Contains("href=\"/Masters/TA_UI_Masters_Generic_List.aspx\">Generic masters</a>", browser.Html);
    }

    [Fact]
    public void GenericListShowsItsCaptionsFromTheResources()
    {
        // Maps each data element's name to its value, so a change to a caption in the file does
        // not break the test.
        var resources = XDocument.Load(Path.Combine(Db.Root, "Web", "App_GlobalResources", "Resource.resx")).Root
            .Elements("data").ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
        var html = new Browser().SignIn().Get("Masters/TA_UI_Masters_Generic_List.aspx");
        // Each label's span must hold the resource text exactly as it stands in the file.
        foreach (var (label, key) in new[] { ("lbl_HeaderGeneric", "Masters_Generic_Generic"), ("lbl_CityMaster", "Masters_Generic_City"),
            ("lbl_CountryMaster", "Masters_Generic_Country"), ("lbl_GradeMaster", "Masters_Generic_Grade"),
            ("lbl_Religion", "EmployeeMaster_Religion"), ("lbl_StateMaster", "Masters_Generic_State") })
            Assert.Contains($"<span id=\"{label}\">{resources[key]}</span>", html);
    }

    [Fact]
    public void GetLevelReturnsTheChildLevelsAsXml()
    {
        int Add(int parent, string name) => Convert.ToInt32(Db.Scalar(
            "INSERT INTO TA_Tbl_Org_Levels (ParentID, LevelName) VALUES (?, ?); SELECT LAST_INSERT_ID()", parent, name));
        const int branch = 1001; // under the seed's top level, and clear of the ids the others get
        // The branch is inserted with an explicit Id so the request below can name it.
        Db.Execute("INSERT INTO TA_Tbl_Org_Levels (Id, ParentID, LevelName) VALUES (?, 1, 'Branch')", branch);
        Add(branch, "Year 1");
        Add(branch, "Year 2");
        // "Section A" sits under "Year 3", so it must not be returned for the branch: only direct
        // children count.
        Add(Add(branch, "Year 3"), "Section A");

        var browser = new Browser().SignIn();
        // The response is parsed as XML with one Table element per level row.
        var levels = XDocument.Parse(browser.Get($"Masters/getLevel.aspx?level={branch}")).Root.Elements("Table");
        // The names are compared in order, so the lookup must return them in insertion order.
        Assert.Equal(["Year 1", "Year 2", "Year 3"], levels.Select(level => (string)level.Element("LevelName")));
        Assert.All(levels, level => Assert.Equal(branch, (int)level.Element("ParentID")));
    }
}
