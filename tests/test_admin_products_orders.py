"""Admin product categories (product_1, product_2), products (product_3, product_4, product_3_1)
and orders (order_1, order_1_1), with an order placed through the public cart and checkout."""
import base64
import html
import os
import re
import uuid

GIF = base64.b64decode("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7")


def unique():
    return uuid.uuid4().hex[:8]


def row(page, text):
    """The row that shows text, up to its delete button."""
    after = html.unescape(page.text[page.text.index(text):])
    return after[:after.index("Delete")]


def plain(page):
    return re.sub(r"<[^>]+>", "", page.text)


def category(site, tag):
    """A category and a sub-category written straight into the database (after others: xuhao 9)."""
    site.db("insert into prod1 (prod1, xuhao) values (?, 9)", "类" + tag)
    site.db("insert into prod2 (prod1, prod2, xuhao) values (?, ?, 0)", "类" + tag, "小" + tag)
    return "类" + tag, "小" + tag


def products(site, tag):
    return site.db("select prod1, prod2, name from product where name like ? order by name", "%" + tag)


def test_categories_added_renamed_and_deleted_with_their_products(site):
    tag = unique()
    admin = site.admin()
    page = admin.get("/master/product_1.aspx")
    page = page.post({"AddType": "类" + tag, "AddXuhao": "1"}, button="Bt_Add")
    assert "增加成功" in page and "类" + tag in page
    assert "此类别已经存在" in page.post({"AddType": "类" + tag, "AddXuhao": "1"}, button="Bt_Add")
    assert "序号只能填写数字" in page.post({"AddType": "其他" + tag, "AddXuhao": "一"}, button="Bt_Add")
    page.post({"AddType": "外" + tag, "AddXuhao": "1"}, button="Bt_Add", browser=site.browser())
    assert site.db("select count(*) from prod1 where prod1 = ?", "外" + tag) == [(0,)]

    page = admin.get("/master/product_2.aspx")
    fields = {"Addproduct1": "类" + tag, "Addproduct2": "小" + tag, "AddXuhao": "1"}
    assert "增加成功" in page.post(fields, button="Bt_Add")
    page = admin.get("/master/product_2.aspx")
    assert "此类别经存在" in page.post(fields, button="Bt_Add")
    site.db("insert into product (prod1, prod2, name) values (?, ?, ?), (?, '', ?)",
            "类" + tag, "小" + tag, "品" + tag, "类" + tag, "大品" + tag)
    site.db("insert into prod1 (prod1, xuhao) values (?, 9)", "丙" + tag)
    site.db("insert into prod2 (prod1, prod2) values (?, ?)", "类" + tag, "乙" + tag)

    # The sub-category renamed (not onto another pair): its products follow.
    edit = page.post(target=page.target_after("小" + tag, "Edit"))
    assert edit.fields()["Newproduct2"] == "小" + tag
    edit = edit.post({"Newproduct2": "乙" + tag}, button="Edit_confirm")
    assert "此大类和小类别经存在" in edit
    assert "更改成功" in edit.post({"Newproduct2": "新小" + tag}, button="Edit_confirm")
    assert ("类" + tag, "新小" + tag, "品" + tag) in products(site, tag)

    # The category renamed (not onto another one): its sub-categories and products follow.
    page = admin.get("/master/product_1.aspx")
    edit = page.post(target=page.target_after("类" + tag, "Edit"))
    box = [k for k in edit.fields() if k.endswith("ProdType")][0]
    for name, reply in (("", "请填写产品类别"), ("丙" + tag, "此类别已经存在"), ("新类" + tag, "更新成功")):
        assert reply in edit.post({box: name}, target=edit.target_after(box, "Update"))
    assert site.db("select prod2 from prod2 where prod1 = ? order by prod2", "新类" + tag) == \
        [("乙" + tag,), ("新小" + tag,)]
    assert products(site, tag) == [("新类" + tag, "新小" + tag, "品" + tag), ("新类" + tag, "", "大品" + tag)]

    # The sub-category deleted with its products, then the category with the rest.
    page = admin.get("/master/product_2.aspx")
    assert "删除成功" in page.post(target=page.target_after("新小" + tag, "Delete"))
    assert products(site, tag) == [("新类" + tag, "", "大品" + tag)]
    page = admin.get("/master/product_1.aspx")
    page = page.post(target=page.target_after("新类" + tag, "Delete"))
    assert "删除成功" in page and "新类" + tag not in page
    assert products(site, tag) == [] and site.db("select * from prod2 where prod1 = ?", "新类" + tag) == []


def test_product_added_shown_edited_flagged_found_and_deleted(site):
    tag = unique()
    prod1, prod2 = category(site, tag)
    admin = site.admin()
    page = admin.get("/master/product_4.aspx").post({"DLProd1": prod1}, target="DLProd1")
    assert page.fields()["DLProd2"] == prod2
    fields = {"TBName": "品" + tag, "TBXinghao": "XH" + tag, "TBzdy1": "120", "TBIntroduct": "简介" + tag}
    refused = page.post(fields, button="Bt_Add", files={"UploadFile": ("a.txt", b"text", "text/plain")})
    assert "只能上传图片格式文件" in refused and products(site, tag) == []
    refused = page.post(dict(fields, TBzdy1="120.5"), button="Bt_Add")
    assert "价格只能填写整数" in refused and products(site, tag) == []
    added = page.post(fields, button="Bt_Add", files={"UploadFile": ("a.gif", GIF, "image/gif")})
    assert "增加成功" in added and "product_3.aspx?prod1=" in added
    pid, upload = site.db("select id, upload from product where name = ?", "品" + tag)[0]
    assert upload.endswith(".gif") and os.path.exists(site.folder + upload)

    public = site.browser()
    prod1id = site.db("select id from prod1 where prod1 = ?", prod1)[0][0]
    assert "品" + tag in public.get("/product/index.aspx?Prod1Id=%d" % prod1id)
    detail = public.get("/product/productinfo.aspx?productid=%d" % pid)
    assert "品" + tag in detail and upload in detail

    # Edited: a new picture replaces the old one.
    page = admin.get("/master/product_3_1.aspx?id=%d" % pid)
    assert page.fields()["TBName"] == "品" + tag and upload in page
    assert "价格只能填写整数" in page.post({"TBName": "改" + tag, "TBzdy1": "99.5"}, button="Bt_Update")
    assert site.db("select name, price from product where id = ?", pid) == [("品" + tag, 120)]
    done = page.post({"TBName": "改" + tag, "TBzdy1": "99"}, button="Bt_Update",
                     files={"UploadFile": ("b.png", GIF, "image/png")})
    assert "修改成功" in done
    name, price, new_upload = site.db("select name, price, upload from product where id = ?", pid)[0]
    assert (name, price) == ("改" + tag, 99) and new_upload.endswith(".png")
    assert os.path.exists(site.folder + new_upload) and not os.path.exists(site.folder + upload)

    # Listed by its category, flagged, found by model and name.
    page = admin.get("/master/product_3.aspx?prod1=%s&prod2=%s" % (prod1, prod2))
    assert "改" + tag in page and "共1条" in plain(page)
    page = page.post(target=page.target_after("改" + tag, "Tuijian"))
    page = page.post(target=page.target_after("改" + tag, "New"))
    assert "取消推荐" in page and "取消新品" in page
    assert site.db("select tuijian, new from product where id = ?", pid) == [(1, 1)]
    page = page.post(target=page.target_after("改" + tag, "Tuijian"))
    assert site.db("select tuijian, new from product where id = ?", pid) == [(0, 1)]
    assert "至少输入一项" in page.post({"Sname": "", "Sxinghao": ""}, button="Bt_Search")
    assert "改" + tag in page.post({"Sxinghao": "H" + tag}, button="Bt_Search")
    assert "改" + tag not in page.post({"Sname": "无此" + tag}, button="Bt_Search")
    page = page.post({"Sname": "改" + tag}, button="Bt_Search")

    # Deleted with its picture.
    page = page.post(target=page.target_after("改" + tag, "Delete"))
    assert "product_3_1.aspx?id=%d\"" % pid not in page and products(site, tag) == []
    assert not os.path.exists(site.folder + new_upload)


def test_product_list_filters_and_pages(site):
    tag = unique()
    prod1, prod2 = category(site, tag)
    for i in range(16):
        site.db("insert into product (prod1, prod2, name, xuhao) values (?, ?, ?, ?)",
                prod1, prod2 if i else "", "品%s-%02d" % (tag, i), i)
    admin = site.admin()
    page = admin.get("/master/product_3.aspx")
    page = page.post({"DLprod1": prod1}, target="DLprod1")
    text = plain(page)
    assert "共16条" in text and "第1/2页" in text and "品%s-14" % tag in page and "品%s-15" % tag not in page
    assert page.fields()["DLprod2"] == ""
    last = page.post(button="LblNext")
    assert "品%s-15" % tag in last and "品%s-00" % tag not in last
    assert "品%s-00" % tag in last.post(button="LblPrev")
    assert "品%s-15" % tag in page.post({"DLpage": "2"}, target="DLpage")
    sub = page.post({"DLprod2": prod2}, target="DLprod2")
    assert "共15条" in plain(sub) and "品%s-00" % tag not in sub


def test_order_search_pages(site):
    tag = unique()
    for i in range(16):
        site.db("insert into orders (orderid, name, tel) values (?, ?, '1')", "9%s%02d" % (tag[:6], i), "客" + tag)
    page = site.admin().get("/master/order_1.aspx")
    assert "请至少输入一项" in page.post(button="Bt_Search")
    found = page.post({"S_name": "客" + tag}, button="Bt_Search")

    def rows(page):
        return page.text.count("orderid=9" + tag[:6])
    assert "共16条" in plain(found) and "第1/2页" in plain(found) and rows(found) == 15
    last = found.post(button="LblNext")
    assert rows(last) == 1 and rows(last.post({"DLpage": "0"}, target="DLpage")) == 15


def test_order_from_checkout_listed_found_updated_and_deleted(site):
    tag = unique()
    prod1, prod2 = category(site, tag)
    site.db("insert into product (prod1, prod2, name, xinghao, price) values (?, ?, ?, 'A', 100), (?, ?, ?, 'B', 30)",
            prod1, prod2, "甲" + tag, prod1, prod2, "乙" + tag)
    ids = dict(site.db("select name, id from product where prod1 = ?", prod1))

    shopper = site.browser()
    shopper.get("/product/order.aspx?prodid=%d" % ids["甲" + tag])
    cart = shopper.get("/product/order.aspx?prodid=%d" % ids["乙" + tag])
    assert "甲" + tag in cart and "乙" + tag in cart
    checkout = cart.post(button="Bt_Info")
    view = checkout.post({"name": "客" + tag, "tel": "010-1234", "address": "路" + tag}, button="Submit")
    orderid = re.search(r"orderid=(\d+)", view.url).group(1)

    admin = site.admin()
    page = admin.get("/master/order_1.aspx")
    assert "客" + tag in row(page, orderid) and "未确定" in row(page, orderid)
    found = page.post({"S_orderid": orderid}, button="Bt_Search")
    assert orderid in found and "共1条" in plain(found)

    detail = admin.get("/master/order_1_1.aspx?orderid=" + orderid)
    assert "客" + tag in detail and "路" + tag in detail and "甲" + tag in detail
    assert re.search(r"ProdTongji\">130<", detail.text)
    box = [k for k in detail.fields() if k.endswith("PdState")][1]
    refused = detail.post({"PayState": "1", "SendExpense": "15.5"}, button="Submit")
    assert "运费只能填写整数" in refused and "修改成功" not in refused
    assert site.db("select paystate, sendexpense from orders where orderid = ?", orderid) == [(0, 0)]
    detail = detail.post({"PayState": "1", "SendState": "1", "SendExpense": "15", "ChargeName": "王" + tag, box: "-1"},
                         button="Submit")
    assert "修改成功" in detail
    assert re.search(r"ProdTongji\">100<", detail.text) and re.search(r"LblTongji\">115<", detail.text)
    assert site.db("select paystate, sendstate, sendexpense, chargename from orders where orderid = ?", orderid) == \
        [(1, 1, 15, "王" + tag)]
    assert site.db("select state from orderlist where orderid = ? order by id", orderid) == [(0,), (-1,)]

    listed = admin.get("/master/order_1.aspx")
    assert "已付款" in row(listed, orderid) and "已发货" in row(listed, orderid)
    public = shopper.get("/product/orderview.aspx?orderid=" + orderid)
    assert "已缺货" in public and "已付款" in public and "已发货" in public
    assert re.search(r"LblTongji\">115<", public.text) and "王" + tag in public

    listed = listed.post(target=listed.target_after(orderid, "Delete"))
    assert orderid not in listed and site.db("select * from orders where orderid = ?", orderid) == []
