"""Public product pages, the cart (product/order.aspx), the checkout (order_1.aspx) and the order view."""
import datetime
import re
import uuid

import pytest


def unique():
    return uuid.uuid4().hex[:8]


@pytest.fixture(scope="module")
def catalog(site):
    """A category with two sub-categories: 13 products in the first (past Prod_list = 12), 1 in the second."""
    tag = unique()
    c1, s1, s2 = "类" + tag, "甲" + tag, "乙" + tag
    site.db("insert into prod1 (prod1, xuhao) values (?, 0)", c1)
    site.db("insert into prod2 (prod1, prod2) values (?, ?), (?, ?)", c1, s1, c1, s2)
    for i in range(13):
        site.db("insert into product (prod1, prod2, name, xinghao, price, xuhao) values (?, ?, ?, ?, 10, ?)",
           c1, s1, "品%s-%02d" % (tag, i), "X%02d" % i, i)
    site.db("insert into product (prod1, prod2, name, xinghao, price, content, xuhao)"
       " values (?, ?, ?, 'Y1', 25, '长文', 99)", c1, s2, "单品" + tag)
    ids = dict(site.db("select name, id from product where prod1 = ?", c1))
    return {
        "tag": tag,
        "prod1id": site.db("select id from prod1 where prod1 = ?", c1)[0][0],
        "prod2id": site.db("select id from prod2 where prod2 = ?", s2)[0][0],
        "first": ids["品%s-00" % tag], "single": ids["单品" + tag],
    }


def names(page, tag):
    return sorted(set(re.findall(r"品%s-\d\d" % tag, page.text)))


def test_category_list_pages_past_prod_list(site, catalog):
    tag = catalog["tag"]
    page = site.browser().get("/product/index.aspx?prod1id=%d" % catalog["prod1id"])
    assert page.status == 200 and "类" + tag in page
    assert len(names(page, tag)) == 12 and "单品" + tag not in page
    last = page.post(target=page.target("Next"))
    assert names(last, tag) == ["品%s-12" % tag] and "单品" + tag in last
    again = last.post({"Dp_page": "1"}, target="Dp_page")
    assert len(names(again, tag)) == 12


def test_sub_category_and_search(site, catalog):
    tag = catalog["tag"]
    browser = site.browser()
    page = browser.get("/product/index.aspx?prod2id=%d" % catalog["prod2id"])
    assert "单品" + tag in page and names(page, tag) == []
    assert "乙" + tag in page  # the menu lists the sub-categories

    found = browser.get("/product/index.aspx?searchname=%s-01" % tag)
    assert names(found, tag) == ["品%s-01" % tag]
    none = browser.get("/product/index.aspx?searchname=无此产品" + tag)
    assert "暂无产品记录" in none


def test_menu_search_reaches_the_result(site, catalog):
    tag = catalog["tag"]
    page = site.browser().get("/product/index.aspx")
    empty = page.post({page.name("SearchName"): " "}, button=page.name("Bt_Search"))
    assert "请输入搜索类容" in empty
    result = page.post({page.name("SearchName"): "单品" + tag}, button=page.name("Bt_Search"))
    assert "searchname=" in result.url and "单品" + tag in result and "产品搜索" in result


def test_product_detail(site, catalog):
    browser = site.browser()
    page = browser.get("/product/productinfo.aspx?productid=%d" % catalog["single"])
    assert "单品" + catalog["tag"] in page and "Y1" in page and "25" in page
    assert "长文" in page and "详细介绍" in page
    assert 'href="order.aspx?prodid=%d"' % catalog["single"] in page
    plain = browser.get("/product/productinfo.aspx?productid=%d" % catalog["first"])
    assert "详细介绍" not in plain


def cart_rows(page):
    return [k for k in page.fields() if k.endswith("TbPdnumber")]


def test_cart_add_change_delete_clear(site, catalog):
    browser = site.browser()
    first = browser.get("/product/order.aspx")  # a first visit creates the cart
    assert first.status == 200 and "购物车中暂无产品" in first
    browser.get("/product/order.aspx?prodid=%d" % catalog["first"])
    page = browser.get("/product/order.aspx?prodid=%d" % catalog["single"])
    assert len(cart_rows(page)) == 2 and 'id="LblTongji">35<' in page
    twice = browser.get("/product/order.aspx?prodid=%d" % catalog["single"])
    assert "该型号已经存在购物车中" in twice and len(cart_rows(twice)) == 2
    missing = browser.get("/product/order.aspx?prodid=999999")
    assert missing.status == 200 and len(cart_rows(missing)) == 2

    number = cart_rows(page)[0]
    bad = page.post({number: "abc"}, target=page.target("Edit"))
    assert "请输入有效的订购数" in bad
    page.post({number: "3"}, target=page.target("Edit"))
    page = browser.get("/product/order.aspx")
    assert 'id="LblTongji">55<' in page  # 3 x 10 + 25

    page.post(target=page.target("Delete", 1))
    page = browser.get("/product/order.aspx")
    assert len(cart_rows(page)) == 1 and "单品" + catalog["tag"] not in page
    page.post(button="ClearCar")
    assert "购物车中暂无产品" in browser.get("/product/order.aspx")
    assert browser.get("/product/order.aspx").post(button="Bt_Continue").url.endswith("/product/")


def test_cart_purges_old_unconfirmed_rows(site):
    old = unique()
    five_days_ago = (datetime.datetime.now() - datetime.timedelta(days=5)).strftime("%Y-%m-%d %H:%M:%S")
    site.db("insert into orderlist (orderid, pdname, validate, thedate) values (?, 'old', 0, ?), (?, 'kept', 1, ?)",
       old, five_days_ago, old, five_days_ago)
    site.browser().get("/product/order.aspx")
    assert site.db("select pdname from orderlist where orderid = ?", old) == [("kept",)]


def test_checkout_stores_the_order_and_shows_it(site, catalog):
    browser = site.browser()
    assert browser.get("/product/order_1.aspx").url.endswith("/product/order.aspx")  # no cart yet
    browser.get("/product/order.aspx?prodid=%d" % catalog["first"])
    cart = browser.get("/product/order.aspx?prodid=%d" % catalog["single"])
    orderid = browser.session.cookies.get("order")
    page = cart.post(button="Bt_Info")
    assert page.url.endswith("/product/order_1.aspx")

    refused = page.post({"name": "李四", "tel": " "}, button="Submit")
    assert "请填写姓名和联系电话" in refused
    assert site.db("select count(*) from orders where orderid = ?", orderid) == [(0,)]

    view = page.post({"name": "李四", "tel": "010-1234", "city": "杭州", "address": "西湖路1号", "beizhu": "<b>x</b>"},
                     button="Submit")
    assert view.url.endswith("/product/orderview.aspx?orderid=" + orderid)
    assert site.db("select name, tel, city, sendexpense from orders where orderid = ?", orderid) == [
        ("李四", "010-1234", "杭州", 0)]
    assert site.db("select count(*) from orderlist where orderid = ? and validate = 1", orderid) == [(2,)]
    assert browser.session.cookies.get("order") is None
    for text in ("单品" + catalog["tag"], "品%s-00" % catalog["tag"], "李四", "西湖路1号", "未确定"):
        assert text in view
    assert "&lt;b&gt;x&lt;/b&gt;" in view and "<b>x</b>" not in view  # the stored fields are shown as text
    assert 'id="LblPdtongji">35<' in view and 'id="LblSendExpense">0<' in view and 'id="LblTongji">35<' in view
