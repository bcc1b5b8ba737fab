"""Admin pages for site settings, sub-sections, article categories, articles and links."""
import os
import re
import time

PNG = b"\x89PNG\r\n\x1a\n0000"


def wait_for_news_list(browser, value):
    """Saving web.Config restarts the application; a request still running at that moment gets
    no answer, so wait a moment, then until set_1 shows the reloaded setting."""
    time.sleep(1.5)
    for _ in range(60):
        page = browser.get("/master/set_1.aspx")
        if page.status == 200 and page.fields().get("News_list") == value:
            return
        time.sleep(0.5)
    raise AssertionError("the settings were not reloaded")


def test_settings_saved_and_only_admin_may_submit(site):
    files = {name: os.path.join(site.folder, name) for name in ("web.Config", "incs/head.ascx", "incs/bottom.ascx")}
    saved = {name: open(path, "rb").read() for name, path in files.items()}
    row = site.db("select wzname, wzbottom from webset")[0]
    admin = site.admin()
    try:
        page = admin.get("/master/set_1.aspx")
        assert page.fields()["News_list"] == "10" and page.fields()["NewsId"] == "2"
        done = page.post({"wz_name": "设置测试站", "wz_bottom": "底部测试文字", "News_list": "11",
                          "Public_Lanmu": "3"}, button="Bt_Submit")
        assert "提交成功" in done
        wait_for_news_list(admin, "11")
        config = open(files["web.Config"], encoding="utf-8-sig").read()
        for key, value in (("News_list", "11"), ("Public_Lanmu", "3"), ("Public_Lanmu_Type", "product"), ("NewsId", "2")):
            assert '<add key="%s" value="%s" />' % (key, value) in config
        assert site.db("select wzname, wzbottom from webset") == [("设置测试站", "底部测试文字")]
        assert "<title>设置测试站</title>" in open(files["incs/head.ascx"], encoding="utf-8-sig").read()
        assert "底部测试文字" in open(files["incs/bottom.ascx"], encoding="utf-8-sig").read()

        # Another account sees neither the licence/database settings nor an enabled button.
        site.db("insert into login (username, loginpass, shuoming) select 'set1viewer', loginpass, '' from login where username='admin'")
        page = site.admin("set1viewer").get("/master/set_1.aspx")
        assert "KeyCode" not in page.fields() and page.fields()["wz_name"] == "设置测试站"
        assert re.search(r'<input[^>]*name="Bt_Submit"[^>]*disabled', page.text)
        assert not re.search(r'<input[^>]*name="Bt_Submit"[^>]*disabled', admin.get("/master/set_1.aspx").text)
        # Neither that account nor a visitor without a login saves by posting the form back.
        page.post({"wz_name": "非管理员"}, button="Bt_Submit")
        page.post({"wz_name": "未登录"}, button="Bt_Submit", browser=site.browser())
        assert site.db("select wzname from webset") == [("设置测试站",)]

        # No public section chosen; markup in the site name reaches the head file as text.
        done = admin.get("/master/set_1.aspx").post({"Public_Lanmu": "", "News_list": "12", "wz_name": "<b>x</b>"},
                                                     button="Bt_Submit")
        assert "提交成功" in done
        wait_for_news_list(admin, "12")
        config = open(files["web.Config"], encoding="utf-8-sig").read()
        assert '<add key="Public_Lanmu" value="" />' in config and '<add key="Public_Lanmu_Type" value="" />' in config
        assert "<title>&lt;b&gt;x&lt;/b&gt;</title>" in open(files["incs/head.ascx"], encoding="utf-8-sig").read()
    finally:
        for name, path in files.items():
            with open(path, "wb") as f:
                f.write(saved[name])
        site.db("update webset set wzname=?, wzbottom=?", *row)
        wait_for_news_list(admin, "10")


def test_sub_sections_page_goes_to_error_page_without_licence(site):
    page = site.admin().get("/master/lanmu_2.aspx?lanmu1id=1&lanmu1=关于我们")
    assert "location.href='/error.htm'" in page
    assert "AddLanmu2" not in page


def test_sub_section_text_shows_on_its_section_page(site):
    site.db("insert into lanmu2 (lanmu1id, lanmu2, thetype, xuhao, show) values (1, '文字子栏目', 'introduct', 90, 1)")
    lanmuid = site.db("select id from lanmu2 where lanmu2='文字子栏目'")[0][0]
    page = site.admin().get("/master/lanmu2_3.aspx?id=%d&lanmu1=关于我们" % lanmuid)
    assert "当前栏目:关于我们 &gt;&gt; 文字子栏目" in page
    assert "提交成功" in page.post({"Content": "子栏目正文内容"}, button="Bt_Submit")
    assert site.db("select content from lanmu2 where id=?", lanmuid) == [("子栏目正文内容",)]
    public = site.browser().get("/about/index.aspx?menuid=1&type=introduct&lanmuid=%d" % lanmuid)
    assert public.status == 200 and "子栏目正文内容" in public


def test_category_added_renamed_with_its_articles_and_deleted(site):
    admin = site.admin()
    page = admin.get("/master/information_1.aspx")
    assert "增加成功" in page.post({"AddType": "类别甲", "AddXuhao": "1"}, button="Bt_Add")
    page = admin.get("/master/information_1.aspx")
    assert "此类别已经存在" in page.post({"AddType": "类别甲", "AddXuhao": "2"}, button="Bt_Add")
    assert "请填写栏目名称" in page.post({"AddType": " ", "AddXuhao": "2"}, button="Bt_Add")
    assert "序号只能填写数字" in page.post({"AddType": "类别乙", "AddXuhao": "x"}, button="Bt_Add")
    assert site.db("select count(*) from infor1 where infor1 in ('类别甲', '类别乙')") == [(1,)]

    site.db("insert into infor2 (infor1, infor2) values ('类别甲', '类别甲小类')")
    site.db("insert into information (inforid, infor1, infor2, title) values (0, '类别甲', '类别甲小类', '类别甲文章')")
    site.db("insert into infor1 (infor1, xuhao) values ('类别已有', 99)")
    page = admin.get("/master/information_1.aspx")
    edit = page.post(target=page.target_after(">类别甲<", "$Edit"))
    assert edit.fields()[edit.name("TBtype")] == "类别甲"
    taken = edit.post({edit.name("TBtype"): "类别已有"}, target=edit.target("Update"))
    assert "此类别称已经存在" in taken
    assert "修改成功" in edit.post({edit.name("TBtype"): "类别丙"}, target=edit.target("Update"))
    assert site.db("select infor1 from information where title='类别甲文章'") == [("类别丙",)]
    assert site.db("select infor1 from infor2 where infor2='类别甲小类'") == [("类别丙",)]

    page = admin.get("/master/information_1.aspx")
    page.post(target=page.target_after(">类别丙<", "$Delete"))
    assert site.db("select count(*) from infor1 where infor1='类别丙'") == [(0,)]
    assert site.db("select count(*) from information where title='类别甲文章'") == [(0,)]
    assert site.db("select count(*) from infor2 where infor2='类别甲小类'") == [(0,)]


def test_sub_category_added_moved_with_its_articles_and_deleted(site):
    site.db("insert into infor1 (infor1, xuhao) values ('小类大类一', 1), ('小类大类二', 2)")
    admin = site.admin()
    page = admin.get("/master/information_2.aspx")
    add = {"Addinfor1": "小类大类一", "Addinfor2": "小类甲", "AddXuhao": "1"}
    assert "增加成功" in page.post(add, button="Bt_Add")
    assert "此类别经存在" in admin.get("/master/information_2.aspx").post(add, button="Bt_Add")
    assert "请填写文章小类名称" in page.post(dict(add, Addinfor2=" "), button="Bt_Add")

    site.db("insert into information (inforid, infor1, infor2, title) values (0, '小类大类一', '小类甲', '小类甲文章')")
    page = admin.get("/master/information_2.aspx")
    edit = page.post(target=page.target_after(">小类甲<", "$Edit"))
    assert edit.fields()["Newinfor1"] == "小类大类一" and edit.fields()["Newinfor2"] == "小类甲"
    assert "序号只能填写数字" in edit.post({"NewXuhao": "a"}, button="Edit_confirm")
    assert "修改成功" in edit.post({"Newinfor1": "小类大类二", "Newinfor2": "小类乙"}, button="Edit_confirm")
    assert site.db("select infor1, infor2 from information where title='小类甲文章'") == [("小类大类二", "小类乙")]

    page = admin.get("/master/information_2.aspx")
    assert "删除成功" in page.post(target=page.target_after(">小类乙<", "$Delete"))
    assert site.db("select count(*) from infor2 where infor2 in ('小类甲', '小类乙')") == [(0,)]
    assert site.db("select count(*) from information where title='小类甲文章'") == [(0,)]


def test_article_added_edited_recommended_found_and_deleted(site):
    admin = site.admin()
    page = admin.get("/master/information_4.aspx")
    refused = page.post({"Infor1": "2", "TBtitle": "文本附件文章"}, button="Bt_Add",
                        files={"UploadFile": ("a.txt", b"text", "text/plain")})
    assert "只能上传图片格式文件" in refused
    assert site.db("select count(*) from information where title='文本附件文章'") == [(0,)]
    assert "</font>请选择类别" in page.post({"TBtitle": "无类别文章"}, button="Bt_Add")
    added = page.post({"Infor1": "2", "TBtitle": "图片新闻甲", "TBtime": "2099-12-31", "TBIntro": "新闻简介甲",
                       "Content": "新闻正文甲"}, button="Bt_Add", files={"UploadFile": ("a.png", PNG, "image/png")})
    assert "增加成功" in added
    (infoid, first), = site.db("select id, upload from information where title='图片新闻甲' and inforid=2 and infor1='公司新闻'")
    assert re.match(r"/upload/information/\d{4}-\d\d/\d{17}\.png$", first)
    assert open(site.folder + first, "rb").read() == PNG
    assert "图片新闻甲" in admin.get("/master/information_3.aspx?inforid=2")
    assert "图片新闻甲" in site.browser().get("/about/index.aspx?menuid=2&type=article")

    # A new picture replaces the old file; a refused one keeps the stored picture.
    edit = admin.get("/master/information_5.aspx?id=%d" % infoid)
    assert edit.fields()["TBtitle"] == "图片新闻甲" and edit.fields()["Infor1"] == "2"
    time.sleep(1)
    assert "更改成功" in edit.post({"TBtitle": "图片新闻乙"}, button="Bt_Update",
                                  files={"UploadFile": ("b.gif", b"GIF89a", "image/gif")})
    (second,), = site.db("select upload from information where id=? and title='图片新闻乙'", infoid)
    assert second.endswith(".gif") and os.path.exists(site.folder + second)
    assert not os.path.exists(site.folder + first)
    edit = admin.get("/master/information_5.aspx?id=%d" % infoid)
    assert "只能上传图片格式文件" in edit.post(button="Bt_Update", files={"UploadFile": ("c.txt", b"x", "text/plain")})
    assert site.db("select upload from information where id=?", infoid) == [(second,)]
    assert os.path.exists(site.folder + second)

    # Recommended: listed under the home page's recommended news, before the latest news.
    page = admin.get("/master/information_3.aspx?inforid=2")
    page = page.post(target=page.target_after(">图片新闻乙<", "$Settj"))
    assert site.db("select tuijian, zhuanti from information where id=?", infoid) == [(1, 0)]
    assert "取消推荐" in page
    home = site.browser().get("/").text
    assert home.index("图片新闻乙") < home.index("最新新闻")

    found = admin.get("/master/information_3.aspx").post({"Sname": "新闻乙"}, button="Bt_Search")
    assert "图片新闻乙" in found and "请输入搜索内容" in found.post({"Sname": ""}, button="Bt_Search")
    gone = found.post(target=found.target_after(">图片新闻乙<", "$Delete"))
    assert "图片新闻乙" not in gone
    assert site.db("select count(*) from information where id=?", infoid) == [(0,)]
    assert not os.path.exists(site.folder + second)


def test_article_list_filters_by_category_and_pages(site):
    site.db("insert into lanmu2 (lanmu1id, lanmu2, thetype, xuhao, show) values (2, '分页类别', 'article', 99, 0)")
    lanmuid = site.db("select id from lanmu2 where lanmu2='分页类别'")[0][0]
    for n in range(16):
        site.db("insert into information (inforid, infor1, title, thedate) values (?, '分页类别', ?, ?)",
                lanmuid, "分页文章%02d" % n, "2000-01-%02d" % (n + 1))
    page = site.admin().get("/master/information_3.aspx")
    page = page.post({"DLinfor1": str(lanmuid)}, target="DLinfor1")
    assert re.search(r'Lblrecordcount">16<', page.text) and re.search(r'LblpageCount">2<', page.text)
    assert page.text.count("分页文章") == 15 and "分页文章00" not in page
    last = page.post(button="LblNext")
    assert last.text.count("分页文章") == 1 and "分页文章00" in last
    assert re.search(r'<input[^>]*name="LblNext"[^>]*disabled', last.text)
    first = last.post({"DLpage": "0"}, target="DLpage")
    assert "分页文章15" in first and "分页文章00" not in first
    assert "分页文章15" in first.post(button="LblPrev") and "分页文章00" in first.post(button="LblNext")


def test_link_added_edited_refused_without_url_and_deleted(site):
    admin = site.admin()
    page = admin.get("/master/link.aspx")
    assert "请填写网站URL地址" in page.post({"AddName": "友情站", "AddUrl": "http://", "AddXuhao": "1"}, button="Bt_Add")
    assert "序号只能填写数字" in page.post({"AddName": "友情站", "AddUrl": "http://a.example", "AddXuhao": ""}, button="Bt_Add")
    assert "增加成功" in page.post({"AddName": "友情站", "AddUrl": "http://a.example", "AddXuhao": "1"}, button="Bt_Add")

    page = admin.get("/master/link.aspx")
    edit = page.post(target=page.target_after("友情站", "$Edit"))
    url = edit.name("Url")
    assert edit.fields()[url] == "http://a.example"
    assert "请填写网站URL地址" in edit.post({url: ""}, target=edit.target("Update"))
    assert "修改成功" in edit.post({url: "http://b.example"}, target=edit.target("Update"))
    assert site.db("select url from hyperlink where name='友情站'") == [("http://b.example",)]

    page = admin.get("/master/link.aspx")
    page.post(target=page.target_after("友情站", "$Delete"))
    assert site.db("select count(*) from hyperlink where name='友情站'") == [(0,)]
