# Tests of the permission group page as start.sh serves it, one for each job.
import contextlib, http.cookiejar, re, subprocess, time, traceback, urllib.error, urllib.parse, urllib.request

PAGE = "http://127.0.0.1:8080/addPermissionGroup.aspx?"
GROUPS = ("DELETE FROM PermissionGroup; DELETE FROM PermissionGroupName;"
          "INSERT INTO PermissionGroup VALUES (4, 2, 1), (5, 1, 0);"
          "INSERT INTO PermissionGroupName VALUES (41, 4, 1, 'Admin'), (42, 4, 2, 'ผู้ดูแล'), (51, 5, 1, 'Cashier'), (52, 5, 2, 'แคชเชียร์')")


def sql(query):
    return subprocess.run(["mariadb", "-N", "-B", "security", "-e", query], capture_output=True, text=True, check=True).stdout.strip()


class NoRedirect(urllib.request.HTTPRedirectHandler):
    redirect_request = lambda *args: None


class Browser:
    """One session: opens the page, or posts its form back with the given fields."""
    def __init__(self):
        sql(GROUPS)
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()), NoRedirect)

    def open(self, query, data=None):
        try:
            answer = self.opener.open(PAGE + query, data and urllib.parse.urlencode(data).encode())
        except urllib.error.HTTPError as error:
            answer = error
        self.status, self.location, self.text = answer.status, answer.headers.get("Location", ""), answer.read().decode()
        tags = (dict(re.findall(r'(\w+)="([^"]*)"', tag)) for tag in re.findall(r"<input [^>]*>", self.text))
        self.inputs = {tag["id"]: tag for tag in tags}
        return self.text

    def submit(self, query, **fields):
        self.open(query)
        fields.update({name: self.inputs[name]["value"] for name in ("__VIEWSTATE", "__EVENTVALIDATION", "btnSubmit")})
        return self.open(query, fields)


def test_add_form_shows_next_id_order_zero_and_enabled():
    page = Browser()
    page.open("page=add")
    assert page.inputs["txtPermissionGroupID"]["value"] == "6" and page.inputs["txtOrderNo"]["value"] == "0"
    assert "checked" in page.inputs["radioEnable"] and "checked" not in page.inputs["radioDisable"]


def test_add_saves_group_and_both_names():
    page = Browser()
    page.submit("page=add", txtPermissionGroupID="7", txtNameEn="Waiter", txtNameTh="พนักงาน", txtOrderNo="3", Activated="radioDisable")
    assert page.status == 302 and page.location.endswith("listPermissionGroup.aspx")
    assert sql("SELECT * FROM PermissionGroup WHERE PermissionGroupID = 7") == "7\t3\t1"
    assert sql("SELECT * FROM PermissionGroupName WHERE PermissionGroupID = 7 ORDER BY LangID") == "53\t7\t1\tWaiter\n54\t7\t2\tพนักงาน"


def test_add_refuses_stored_id():
    page = Browser()
    page.submit("page=add", txtPermissionGroupID="4", txtNameEn="Waiter", txtNameTh="พนักงาน", txtOrderNo="3", Activated="radioEnable")
    assert page.status == 200 and 'id="lbTextID">Duplicate ID!!!<' in page.text
    assert sql("SELECT COUNT(*) FROM PermissionGroup") == "2" and sql("SELECT COUNT(*) FROM PermissionGroupName") == "4"


def test_add_with_empty_id_and_order_takes_next_id_and_zero():
    page = Browser()
    page.submit("page=add", txtPermissionGroupID="", txtNameEn="Waiter", txtNameTh="พนักงาน", txtOrderNo="", Activated="radioEnable")
    assert page.status == 302 and sql("SELECT * FROM PermissionGroup WHERE PermissionGroupID = 6") == "6\t0\t0"


def test_edit_form_shows_stored_group():
    page = Browser()
    page.open("page=edit&id=4")
    assert page.inputs["txtPermissionGroupID"]["value"] == "4" and "disabled" in page.inputs["txtPermissionGroupID"]
    assert page.inputs["txtNameEn"]["value"] == "Admin" and page.inputs["txtNameTh"]["value"] == "ผู้ดูแล"
    assert page.inputs["txtOrderNo"]["value"] == "2"
    assert "checked" in page.inputs["radioDisable"] and "checked" not in page.inputs["radioEnable"]


def test_edit_saves_only_that_group():
    page = Browser()
    page.submit("page=edit&id=4", txtNameEn="Manager", txtNameTh="ผู้จัดการ", txtOrderNo="9", Activated="radioEnable")
    assert page.status == 302 and page.location.endswith("listPermissionGroup.aspx")
    assert sql("SELECT * FROM PermissionGroup") == "4\t9\t0\n5\t1\t0"
    assert sql("SELECT * FROM PermissionGroupName") == "41\t4\t1\tManager\n42\t4\t2\tผู้จัดการ\n51\t5\t1\tCashier\n52\t5\t2\tแคชเชียร์"


@contextlib.contextmanager
def config_changed(old, new, ready):
    """Puts new for old in src/Web.config and yields a session whose add form is ready; then puts it back."""
    config = open("src/Web.config", encoding="utf-8").read()
    try:
        open("src/Web.config", "w", encoding="utf-8").write(config.replace(old, new))
        for _ in range(30):
            page = Browser()
            if ready(page.open("page=add")):
                break
            time.sleep(1)
        yield page
    finally:
        open("src/Web.config", "w", encoding="utf-8").write(config)


def test_texts_follow_the_session_language():
    assert re.search(r'"Label3">Name \(English\)<.*"Save".*"Cancel"', Browser().open("page=add"), re.S)
    with config_changed('"LangID" value="1"', '"LangID" value="2"', lambda text: "บันทึก" in text) as page:
        assert re.search(r'"Label3">ชื่อ \(ภาษาอังกฤษ\)<.*"บันทึก".*"ยกเลิก"', page.text, re.S)


def test_add_saves_in_a_session_without_language():
    with config_changed('<add key="LangID" value="1" />', "", lambda text: '"Save"' not in text) as page:
        page.submit("page=add", txtPermissionGroupID="7", txtNameEn="Waiter", txtNameTh="พนักงาน", txtOrderNo="3", Activated="radioEnable")
        assert page.status == 302 and sql("SELECT * FROM PermissionGroup WHERE PermissionGroupID = 7") == "7\t3\t0"


passed = failed = 0
for name, test in list(globals().items()):
    if name.startswith("test_"):
        try:
            test()
            passed += 1
        except Exception:
            failed += 1
            print("FAIL", name)
            traceback.print_exc()
print(f"{passed} passed, {failed} failed")
exit(1 if failed else 0)
