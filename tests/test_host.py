def test_site_serves_the_error_page(site):
    page = site.browser().get("/error.htm")
    assert page.status == 200
    assert "授权验证失败" in page
