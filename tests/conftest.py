"""Starts a copy of the site, with its own database and a local SMTP sink, once for all tests."""
import os
import re
import shutil
import signal
import socket
import sqlite3
import subprocess
import sys
import time
from contextlib import closing

import pytest
import requests

sys.path.insert(0, os.path.dirname(__file__))
from smtp_sink import SmtpSink  # noqa: E402
from web import Browser  # noqa: E402

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))

# Added to the tests' copy only, never shipped: prints the check code that the real check code
# page put in the session, so that a test can log in through login.aspx.
CODE_PAGE = '<%@ Page Language="C#" %><%= Session["code"] %>'


def free_port():
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        return s.getsockname()[1]


class Site:
    def __init__(self, base, folder, smtp):
        self.base = base
        self.folder = folder
        self.smtp = smtp
        self.database = os.path.join(folder, "App_Data", "site.db")

    def db(self, sql, *params):
        """Runs SQL on the copy's database and returns its rows."""
        with closing(sqlite3.connect(self.database, timeout=30)) as con, con:
            return con.execute(sql, params).fetchall()

    def browser(self):
        return Browser(self.base)

    def login(self, browser, user="admin", password="admin888", code=None):
        """Logs in through login.aspx with the check code that checkcode.aspx drew."""
        page = browser.get("/master/login.aspx")
        browser.get("/master/checkcode.aspx")
        if code is None:
            code = browser.get("/master/testcode.aspx").text.strip()
        return page.post({"Strusername": user, "Strpassword": password, "Strvalidatecode": code}, button="Bt_Login")

    def admin(self, user="admin", password="admin888"):
        browser = self.browser()
        self.login(browser, user, password)
        return browser


@pytest.fixture(scope="session")
def site(tmp_path_factory):
    smtp = SmtpSink()
    folder = str(tmp_path_factory.mktemp("copy") / "site")
    shutil.copytree(os.path.join(ROOT, "site"), folder, ignore=shutil.ignore_patterns("site.db*"))
    config = os.path.join(folder, "web.Config")
    with open(config, encoding="utf-8") as f:
        text = f.read()
    with open(config, "w", encoding="utf-8") as f:
        f.write(re.sub(r'port="\d+"', 'port="%d"' % smtp.port, text))
    with open(os.path.join(folder, "master", "testcode.aspx"), "w") as f:
        f.write(CODE_PAGE)

    port = free_port()
    env = dict(os.environ, SITE=folder, PORT=str(port), FASTCGI_PORT=str(free_port()))
    server = subprocess.Popen(["bash", os.path.join(ROOT, "start.sh")], env=env, start_new_session=True)
    base = "http://127.0.0.1:%d" % port
    end = time.time() + 600
    while True:
        try:
            if requests.get(base + "/error.htm", timeout=5).status_code == 200:
                break
        except requests.ConnectionError:
            pass
        if server.poll() is not None or time.time() > end:
            raise RuntimeError("the site did not start")
        time.sleep(0.5)
    site = Site(base, folder, smtp)
    site.db("update webset set emailserver='127.0.0.1', fajianemail='site@example.com', fajianname='公司网站',"
            " em_feedback='feedback@example.com', em_hr='hr@example.com', em_order='order@example.com'")
    yield site
    os.killpg(server.pid, signal.SIGTERM)
    server.wait(30)
