"""Admin back end: feedback, jobs and resumes, outlets, visit statistics (and the visit recording)."""
import datetime
import re
import uuid

from smtp_sink import SmtpSink


def unique(prefix):
    return prefix + uuid.uuid4().hex[:8]


def post_by_id(page, values, button):
    """Posts a public section form, whose fields are named after the loaded control: by control ID."""
    return page.post({page.name(i): v for i, v in values.items()}, button=page.name(button))


def send_feedback(site, kind, name, content):
    page = site.browser().get("/about/index.aspx?menuid=4&type=feedback")
    page = post_by_id(page, {"Dl_type": kind, "Name": name, "Email": "v@example.com", "Tel": "010-1234",
                             "Product": "X1", "Company": "某公司", "Content": content}, "Bt_Submit")
    assert "发送成功" in page
    return site.db("select id from feedback where name=?", name)[0][0]


def send_resume(site, name, experience):
    page = site.browser().get("/about/index.aspx?menuid=5&type=hrjoin")
    page = post_by_id(page, {"Name": name, "Phone": "139", "WorkExperience": experience}, "Bt_View")
    post_by_id(page, {}, "Bt_Add")


def test_feedback_is_listed_filtered_shown_replied_and_deleted(site):
    name, other = unique("访客"), unique("访客")
    fid = send_feedback(site, "售后服务", name, "机器坏了\r\n请修理<b>x</b>")
    send_feedback(site, "意见建议", other, "价格多少")
    admin = site.admin()
    page = admin.get("/master/feedback_1.aspx")
    assert name in page and other in page and "未复" in page
    page = page.post({"DLtype": "售后服务"}, target="DLtype")
    assert name in page and other not in page

    page = admin.get("/master/feedback_1_1.aspx?id=%d" % fid)
    assert "机器坏了<br>请修理&lt;b&gt;x&lt;/b&gt;" in page and "010-1234" in page
    sent = len(site.smtp.messages)
    reply = unique("已为您安排维修")
    page.post({"Replay": reply}, button="Bt_Replay")
    assert site.db("select replay from feedback where id=?", fid) == [(reply,)]
    mail = [m for m in site.smtp.wait(sent + 1)[sent:] if reply in SmtpSink.body(m)][0]
    assert mail.recipients == ["v@example.com", "feedback@example.com"] and "反馈回复" in mail["Subject"]

    page = admin.get("/master/feedback_1.aspx")
    assert "已回复" in page
    page = page.post(target=page.target_after(name, "Delete"))
    assert name not in page and other in page
    assert site.db("select count(*) from feedback where id=?", fid) == [(0,)]


def test_detail_pages_without_a_numeric_id_send_the_browser_back(site):
    admin = site.admin()
    for url in ("/master/feedback_1_1.aspx?id=x", "/master/hr_2_1.aspx", "/master/hr_3_1.aspx?id=1a",
                "/master/feedback_1_1.aspx?id=999999", "/master/hr_3_1.aspx?id=999999"):
        assert "history.back()" in admin.get(url), url


def test_job_is_added_edited_shown_publicly_and_deleted(site):
    admin = site.admin()
    title = unique("销售经理")
    page = admin.get("/master/hr_2.aspx")
    page = page.post({"TBzhiwei": title, "TBbumen": "销售部", "TBnum": "3", "TBdidian": "上海",
                      "TByaoqiu": "三年经验", "DLxingzhi": "全职", "DLxingbie": "不限", "TBxuhao": "x"}, button="Bt_Add")
    assert "location.href='hr_1.aspx'" in page
    (jid, renshu, xuhao), = site.db("select id, renshu, xuhao from job where zhiwei=?", title)
    assert (renshu, xuhao) == (3, 0)

    page = admin.get("/master/hr_1.aspx")
    assert title in page and "hr_2_1.aspx?id=%d" % jid in page
    page = admin.get("/master/hr_2_1.aspx?id=%d" % jid)
    assert page.fields()["TBbumen"] == "销售部" and page.fields()["TBnum"] == "3"
    page.post({"TBbumen": "市场部", "TBnum": "abc", "DLxingbie": "女", "TBover": "2030-06-30"}, button="Bt_Update")
    assert site.db("select bumen, renshu, xingbie, overdate from job where id=?", jid)[0][:3] == ("市场部", 1, "女")

    public = site.browser().get("/about/index.aspx?menuid=5&type=hrzp")
    assert title in public

    page = admin.get("/master/hr_1.aspx")
    page = page.post(target=page.target_after(title, "Delete"))
    assert title not in page and site.db("select count(*) from job where id=?", jid) == [(0,)]


def test_resume_is_listed_shown_and_deleted(site):
    name = unique("应聘者")
    send_resume(site, name, "%s的工作经历" % name)
    admin = site.admin()
    page = admin.get("/master/hr_3.aspx")
    assert name in page
    rid = site.db("select id from hr where name=?", name)[0][0]
    assert "%s的工作经历" % name in admin.get("/master/hr_3_1.aspx?id=%d" % rid)
    page = page.post(target=page.target_after(name, "Delete"))
    assert name not in page and site.db("select count(*) from hr where id=?", rid) == [(0,)]


def test_outlet_is_added_edited_filtered_found_and_deleted(site):
    admin = site.admin()
    name = unique("网点")
    page = admin.get("/master/channel_2.aspx")
    assert page.text.count("<option") == 34
    page = page.post({"Name": name, "Province": "浙江", "City": "杭州", "Address": "文一路1号", "Contact": "张三",
                      "Tel": "0571-1", "WorkTime": "9:00-17:00"}, button="Bt_Add")
    assert "channel_1.aspx?province=浙江" in page
    oid, = site.db("select id from network where name=?", name)[0]
    page = admin.get("/master/channel_2_1.aspx?id=%d" % oid)
    assert page.fields()["Province"] == "浙江" and page.fields()["City"] == "杭州"
    page.post({"Province": "江苏", "City": "南京"}, button="Bt_Update")
    assert site.db("select province, city, address from network where id=?", oid) == [("江苏", "南京", "文一路1号")]

    page = admin.get("/master/channel_1.aspx")
    assert page.text.count("<option") >= 35
    page = page.post({"Province": "浙江"}, target="Province")
    assert name not in page
    page = page.post({"Province": "江苏"}, target="Province")
    assert name in page
    page = page.post({"Sname": ""}, button="Bt_Search")
    assert "请输入搜索内容" in page
    page = page.post({"Sname": name[-8:]}, button="Bt_Search")
    assert name in page and re.search(r'id="Lblrecordcount">1<', page.text)
    page = page.post(target=page.target_after(name, "Delete"))
    assert name not in page and site.db("select count(*) from network where id=?", oid) == [(0,)]


def test_outlet_list_pages_by_fifteen_within_a_province(site):
    city = unique("城")
    for i in range(16):
        site.db("insert into network (name, province, city, thedate) values (?, '西藏', ?, ?)",
                "%s-%02d" % (city, i), city, "2020-01-01 00:00:%02d" % i)
    page = site.admin().get("/master/channel_1.aspx").post({"Province": "西藏"}, target="Province")
    assert city + "-15" in page and city + "-00" not in page
    page = page.post(button="LblNext")
    assert city + "-00" in page and city + "-15" not in page and 'id="Lblcurrentpage">2<' in page
    page = page.post({"DLpage": "0"}, target="DLpage")
    assert city + "-15" in page


def day_count(page, day):
    return int(re.sub(r"<[^>]+>", "", re.search(r'id="Day_Count%d">(.*?)</span>' % day, page.text).group(1)))


def test_visits_are_recorded_counted_listed_and_deleted(site):
    today = datetime.date.today()
    admin = site.admin()

    def recorded():
        return site.db("select count(*) from ip where thedate like ?", today.strftime("%Y-%m-%d %%"))[0][0]

    before = recorded()
    site.browser().get("/index.aspx")
    site.browser().get("/index.aspx")
    assert recorded() == before + 2
    assert site.db("select ip from ip order by id desc limit 1") == [("127.0.0.1",)]
    page = admin.get("/master/tongji.aspx")
    assert day_count(page, today.day) == recorded()
    month_total = site.db("select count(*) from ip where thedate like ?", today.strftime("%Y-%m-%%"))[0][0]
    assert re.search(r'id="Month_tj_%d"><font color=#ff0000>%d<' % (today.month, month_total), page.text)

    page = page.post(target=re.search(r"__doPostBack\(&#39;(\w+)&#39;,&#39;&#39;\)\"><span id=\"Day_%d\"" % today.day,
                                      page.text).group(1))
    assert "iplist.aspx?month=%d&day=%d" % (today.month, today.day) in page
    page = admin.get("/master/iplist.aspx?month=%d&day=%d" % (today.month, today.day))
    assert 'id="LblRecordcount">%d<' % recorded() in page and "127.0.0.1" in page
    page = page.post(button="Dlist1$ctl00$Delete")
    assert 'id="LblRecordcount">%d<' % recorded() in page and recorded() == before + 1


def test_a_day_of_visits_pages_by_thirty_and_a_day_and_a_month_are_deleted(site):
    today = datetime.date.today()
    day, month = today.day % 28 + 1, today.month % 12 + 1
    for i in range(31):
        site.db("insert into ip (ip, thedate) values ('198.51.100.%d', ?)" % i, "%d-%02d-%02d 10:00:00" % (today.year, today.month, day))
    for i in range(3):
        site.db("insert into ip (ip, thedate) values ('203.0.113.%d', ?)" % i, "%d-%02d-01 10:00:00" % (today.year, month))
    # The same day and month of last year, which the page does not show, stay.
    for when in ("%02d-%02d" % (today.month, day), "%02d-01" % month):
        site.db("insert into ip (ip, thedate) values ('192.0.2.1', ?)", "%d-%s 10:00:00" % (today.year - 1, when))
    admin = site.admin()
    assert day_count(admin.get("/master/tongji.aspx?month=%d" % today.month), day) == 31
    page = admin.get("/master/iplist.aspx?month=%d&day=%d" % (today.month, day))
    assert "198.51.100.30 |" in page and "198.51.100.0 |" not in page
    page = page.post(target="Last")
    assert "198.51.100.0 |" in page and "198.51.100.30 |" not in page and 'id="LblCurrentPage">2<' in page

    page = admin.get("/master/tongji.aspx?act=delday&month=%d&day=%d" % (today.month, day))
    assert "location.href='?month=%d'" % today.month in page
    assert site.db("select count(*) from ip where ip like '198.51.100.%'") == [(0,)]
    assert site.db("select count(*) from ip where ip like '203.0.113.%'") == [(3,)]
    assert site.db("select count(*) from ip where ip = '192.0.2.1'") == [(2,)]
    admin.get("/master/tongji.aspx?act=delmonth&month=%d" % month)
    assert site.db("select count(*) from ip where ip like '203.0.113.%'") == [(0,)]
    assert site.db("select count(*) from ip where ip = '192.0.2.1'") == [(2,)]
