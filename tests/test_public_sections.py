"""Public site: home page, section page with its menu and controls, outlet list."""
import os
import re
import time

SECTION = "/about/index.aspx?menuid=%s&type=%s"


def mail_with(site, text):
    end = time.time() + 20
    while time.time() < end:
        for m in site.smtp.messages:
            if text in site.smtp.body(m):
                return m
        time.sleep(0.2)
    raise AssertionError("no mail with " + text)


def setting(site, key):
    with open(os.path.join(site.folder, "web.Config"), encoding="utf-8") as f:
        return int(re.search(r'key="%s" value="(\d+)"' % key, f.read(), re.I).group(1))


def test_home_page_shows_company_text_news_and_links(site):
    site.db("insert into information (inforid, infor1, title, tuijian, thedate) values"
            " (2, '公司新闻', '首页普通新闻', 0, '2099-01-01 00:00:00'), (2, '公司新闻', '首页推荐新闻', 1, '2099-01-01 00:00:00')")
    site.db("insert into hyperlink (name, url) values ('首页友链', 'http://links.example.com/')")
    intro, contact = site.db("select wzintroduct, wzcontact from webset")[0]
    page = site.browser().get("/")
    assert page.status == 200
    assert intro in page and contact in page
    news = page.text.split("最新新闻")
    assert "首页推荐新闻" in news[0] and "首页普通新闻" in news[1] and "首页普通新闻" not in news[0]
    assert "/images/index/noimage.gif" in page and "type=articleinfo&infoid=" in page
    assert 'value="http://links.example.com/"' in page and "window.open" in page
    assert "/about/index.aspx?menuid=5&type=hrzp" in page
    assert site.browser().get("/images/index/noimage.gif").response.content.startswith(b"GIF8")


def test_each_section_type_shows_its_breadcrumb_and_menu(site):
    rows = site.db("select l2.lanmu1id, l2.thetype, l2.id, l1.lanmu1, l2.lanmu2 from lanmu2 l2"
                   " join lanmu1 l1 on l1.id = l2.lanmu1id where l2.id <= 6")
    for menuid, kind, lanmuid, lanmu1, lanmu2 in rows:
        page = site.browser().get(SECTION % (menuid, kind) + "&lanmuid=%d" % lanmuid)
        assert page.status == 200 and "%s > %s" % (lanmu1, lanmu2) in page, kind
    page = site.browser().get(SECTION % (4, "feedback"))
    assert "menuid=4&amp;type=network&amp;lanmuid=4" in page
    assert "networklist.aspx?province=" in site.browser().get(SECTION % (4, "network"))


def test_non_numeric_menuid_sends_the_browser_back(site):
    for kind in ("article", "feedback", "hrzp", "hrjoin", "network"):
        page = site.browser().get(SECTION % ("x", kind))
        assert page.text.strip() == "<script>history.back()</script>", kind


def test_article_list_pages_and_detail_shows_the_article(site):
    size = setting(site, "News_list")
    sub = site.db("insert into lanmu2 (lanmu1id, lanmu2, thetype, show) values (2, '分页新闻', 'article', 0) returning id")[0][0]
    for i in range(size + 1):
        site.db("insert into information (inforid, infor1, title, content, thedate) values (?, '分页新闻', ?, ?, ?)",
                sub, "分页文章%02d" % i, "正文%02d" % i, "2020-01-01 00:%02d:00" % i)
    page = site.browser().get(SECTION % (2, "article") + "&lanmuid=%d" % sub)
    assert "新闻中心 > 分页新闻" in page and "分页文章%02d" % size in page and "分页文章00" not in page
    second = page.post(target=page.target("Next"))
    assert "分页文章00" in second and "分页文章01" not in second
    first = second.post({second.name("Dp_page"): "1"}, target=second.name("Dp_page"))
    assert "分页文章01" in first and "分页文章00" not in first
    link = re.search(r'href="([^"]*infoid=(\d+))">分页文章00<', second.text)
    detail = site.browser().get(link.group(1))
    assert "分页文章00" in detail and "正文00" in detail and "新闻中心 > 分页新闻" in detail
    assert "history.back()" in site.browser().get(SECTION % (2, "articleinfo") + "&infoid=999999").text


def test_feedback_stores_the_row_and_mails_it(site):
    page = site.browser().get(SECTION % (4, "feedback") + "&pdxinghao=XH-9")
    assert page.fields()[page.name("Product")] == "XH-9"
    text = "留言" * 150
    done = page.post({page.name("Name"): "反馈人甲", page.name("Email"): " a@example.com ",
                      page.name("Content"): text}, button=page.name("Bt_Submit"))
    assert "留言已经发送成功" in done and page.name("Name") not in done.fields()
    row = site.db("select content, email, product from feedback where name='反馈人甲'")
    assert row == [(text[:250], "a@example.com", "XH-9")]
    mail = mail_with(site, "反馈人甲")
    assert mail.recipients == ["feedback@example.com"] and text in site.smtp.body(mail)


def test_feedback_mails_through_jmail_when_sendway_is_0(site):
    site.db("update webset set sendway=0")
    try:
        page = site.browser().get(SECTION % (4, "feedback"))
        page.post({page.name("Name"): "反馈人乙", page.name("Email"): "b@example.com",
                   page.name("Content"): "经由JMail"}, button=page.name("Bt_Submit"))
    finally:
        site.db("update webset set sendway=1")
    mail = mail_with(site, "反馈人乙")
    assert mail.recipients == ["feedback@example.com"] and mail["Reply-To"] == "b@example.com"


def test_job_list_links_to_its_detail_and_application(site):
    job = site.db("insert into job (zhiwei, bumen, renshu, yaoqiu, beizhu, startdate, overdate, xuhao) values"
                  " ('列表职位', '市场部', 3, '要求甲', '备注乙', '2024-01-02 00:00:00', '2024-03-04 00:00:00', -1) returning id")[0][0]
    page = site.browser().get(SECTION % (5, "hrzp"))
    link = "/about/index.aspx?menuid=5&type=hrzpinfo&infoid=%d" % job
    assert link in page.text
    detail = site.browser().get(link)
    assert "人力资源 >  职位介绍" in detail and "2024-01-02" in detail and "2024-03-04" in detail and "要求甲" in detail
    apply = re.search(r'href="([^"]*type=hrjoin&amp;posts=[^"]*)"', detail.text).group(1).replace("&amp;", "&")
    form = site.browser().get(apply)
    assert form.fields()[form.name("Post")] == "列表职位"


def test_hrjoin_preview_back_and_submit(site):
    site.db("insert into job (zhiwei, bumen) values ('应聘职位丙', '研发部')")
    page = site.browser().get(SECTION % (5, "hrjoin") + "&lanmuid=6")
    assert "人力资源 > 在线应聘" in page
    fields = {page.name("Post"): "应聘职位丙", page.name("Name"): "应聘人乙", page.name("Year"): "1990",
              page.name("Month"): "5", page.name("Day"): "3", page.name("Email"): "b@example.com",
              page.name("WorkExperience"): "<b>经历</b>"}
    view = page.post(fields, button=page.name("Bt_View"))
    assert "简历预览" in view and "1990-5-3" in view and "&lt;b&gt;经历" in view
    assert page.name("Name") not in view.fields()
    back = view.post(button=view.name("Bt_Back"))
    assert "简历预览" not in back and back.fields()[page.name("Name")] == "应聘人乙"
    view = back.post(button=back.name("Bt_View"))
    done = view.post(button=view.name("Bt_Add"))
    assert "简历已经投递成功" in done and "简历预览" not in done
    row = site.db("select post, email, jianli from hr where name='应聘人乙'")
    assert len(row) == 1 and row[0][:2] == ("应聘职位丙", "b@example.com") and "1990-5-3" in row[0][2]
    assert mail_with(site, "应聘人乙").recipients == ["hr@example.com"]


def test_outlets_of_a_province_page_by_ten(site):
    for i in range(11):
        site.db("insert into network (name, province, city, address) values (?, '分页省', ?, '地址')",
                "网点%02d" % i, "城%02d" % i)
    page = site.browser().get("/about/networklist.aspx?province=分页省")
    assert "分页省服务网络一览" in page and "网点09" in page and "网点10" not in page
    second = page.post(target=page.target("Next"))
    assert "网点10" in second and "网点09" not in second
    empty = site.browser().get("/about/networklist.aspx?province=无网点省")
    assert "无网点省</b>暂无服务网点" in empty
