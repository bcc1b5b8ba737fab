def test_check_code_page_draws_a_png(site):
    page = site.browser().get("/master/checkcode.aspx")
    assert page.response.headers["Content-Type"].startswith("image/png")
    assert page.response.content.startswith(b"\x89PNG")


def test_login_refuses_a_wrong_code_and_a_wrong_password(site):
    page = site.login(site.browser(), code="wrong")
    assert "验证码错误" in page
    browser = site.browser()
    page = site.login(browser, password="not-the-password")
    assert "用户名或密码错误" in page
    assert "selnoliaadmin" not in browser.session.cookies
    # A check code serves one attempt: the right password with the spent code logs nobody in.
    browser = site.browser()
    form = browser.get("/master/login.aspx")
    browser.get("/master/checkcode.aspx")
    fields = {"Strusername": "admin", "Strpassword": "not-the-password",
              "Strvalidatecode": browser.get("/master/testcode.aspx").text.strip()}
    assert "用户名或密码错误" in form.post(fields, button="Bt_Login")
    form.post(dict(fields, Strpassword="admin888"), button="Bt_Login")
    assert "selnoliaadmin" not in browser.session.cookies


def test_right_login_reaches_the_admin_frames(site):
    browser = site.browser()
    page = site.login(browser)
    assert page.url.endswith("/master/index.aspx")
    assert "admin_top.aspx" in page and "CopyRight.aspx" in page
    assert "admin" in browser.get("/master/admin_top.aspx")


def test_admin_page_without_cookie_goes_to_login(site):
    page = site.browser().get("/master/adminset.aspx")
    assert "top.location.href='/master/login.aspx'" in page
    assert "Addusername" not in page


def test_logout_clears_the_cookie(site):
    browser = site.admin()
    top = browser.get("/master/admin_top.aspx")
    page = top.post(target=top.target("Logout"))
    assert "login.aspx" in page
    assert "top.location.href='/master/login.aspx'" in browser.get("/master/adminset.aspx")


def test_adminset_refuses_bad_passwords(site):
    page = site.admin().get("/master/adminset.aspx")
    assert "密码不能少于5个字符" in page.post({"Newpass": "abc", "Newpass1": "abc"}, button="Bt_Pass")
    assert "密码只能由数字" in page.post({"Newpass": "abc de!", "Newpass1": "abc de!"}, button="Bt_Pass")
    assert "两次输入的密码不一致" in page.post({"Newpass": "abcdef", "Newpass1": "abcdeg"}, button="Bt_Pass")
    added = page.post({"Addusername": "ab", "Addpassword": "secret1"}, button="Bt_Add")
    assert "用户名不能少于5个字符" in added
    added = page.post({"Addusername": "admin", "Addpassword": "secret1"}, button="Bt_Add")
    assert "此帐号名已经存在" in added


def test_account_added_changes_its_password_and_is_deleted(site):
    admin = site.admin()
    page = admin.get("/master/adminset.aspx")
    assert "增加成功" in page.post({"Addusername": "editor7", "Addpassword": "first77", "Addshuoming": "编辑"}, button="Bt_Add")

    editor = site.browser()
    assert site.login(editor, "editor7", "first77").url.endswith("/master/index.aspx")
    own = editor.get("/master/adminset.aspx")
    assert "Addusername" not in own and "editor7" in own
    assert "提交成功" in own.post({"Newpass": "second77", "Newpass1": "second77"}, button="Bt_Pass")
    assert "用户名或密码错误" in site.login(site.browser(), "editor7", "first77")
    assert site.login(site.browser(), "editor7", "second77").url.endswith("/master/index.aspx")

    editor.get("/master/adminset.aspx?delusername=editor7")
    assert site.db("select count(*) from login where username='editor7'") == [(1,)]
    assert "删除成功" in admin.get("/master/adminset.aspx?delusername=editor7")
    assert site.db("select count(*) from login where username='editor7'") == [(0,)]


def test_deleting_admin_is_refused(site):
    page = site.admin().get("/master/adminset.aspx?delusername=admin")
    assert "admin为保留帐户" in page
    assert site.db("select count(*) from login where username='admin'") == [(1,)]
