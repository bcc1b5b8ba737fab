"""A small browser for WebForms pages: keeps cookies, reads the server form's fields and posts
them back as a browser does (buttons by name, LinkButtons and AutoPostBack lists through
__EVENTTARGET)."""
import base64
import html
import re
from html.parser import HTMLParser
from urllib.parse import urljoin

import requests


class _FormReader(HTMLParser):
    def __init__(self):
        super().__init__(convert_charrefs=True)
        self.action = None
        self.fields = {}
        self.buttons = {}
        self.select = None
        self.textarea = None

    def handle_starttag(self, tag, attrs):
        a = dict(attrs)
        name = a.get("name")
        if tag == "form" and self.action is None:
            self.action = a.get("action", "")
        elif tag == "input" and name:
            kind = a.get("type", "text").lower()
            if kind in ("submit", "image"):
                self.buttons[name] = a.get("value", "")
            elif kind in ("checkbox", "radio"):
                if "checked" in a:
                    self.fields[name] = a.get("value", "on")
            elif kind not in ("button", "reset", "file"):
                self.fields[name] = a.get("value", "")
        elif tag == "select":
            self.select = name
            if name:
                self.fields[name] = None
        elif tag == "option" and self.select:
            if self.fields[self.select] is None or "selected" in a:
                self.fields[self.select] = a.get("value", "")
        elif tag == "textarea" and name:
            self.textarea = name
            self.fields[name] = ""

    def handle_endtag(self, tag):
        if tag == "select":
            if self.select and self.fields[self.select] is None:
                del self.fields[self.select]
            self.select = None
        elif tag == "textarea" and self.textarea:
            self.fields[self.textarea] = re.sub(r"^\r?\n", "", self.fields[self.textarea])
            self.textarea = None

    def handle_data(self, data):
        if self.textarea:
            self.fields[self.textarea] += data


class Page:
    def __init__(self, browser, response):
        self.browser = browser
        self.response = response
        self.url = response.url
        self.status = response.status_code
        self.text = response.text
        self.form = _FormReader()
        self.form.feed(self.text)
        # Every page keeps its connection string on the server: the view state sent to the
        # browser never carries it.
        state = self.form.fields.get("__VIEWSTATE")
        assert not state or b"Jet.OLEDB" not in base64.b64decode(state), self.url

    def __contains__(self, text):
        return text in self.text

    def fields(self):
        return dict(self.form.fields)

    def targets(self):
        """The __doPostBack targets of the page's LinkButtons and lists, in page order."""
        return re.findall(r"__doPostBack\('([^']*)','([^']*)'\)", html.unescape(self.text))

    def target(self, suffix, index=0):
        """The index-th postback target whose name ends with suffix (a control's ID)."""
        found = [t for t, _ in self.targets() if t.endswith(suffix)]
        return found[index]

    def name(self, control_id):
        """The posted name of the control whose ID is control_id (it may sit in naming containers)."""
        names = list(self.form.fields) + list(self.form.buttons)
        return next(n for n in names if n == control_id or n.endswith("$" + control_id))

    def target_after(self, text, suffix):
        """The first postback target ending with suffix that follows text on the page: that row's own link."""
        rest = html.unescape(self.text)
        rest = rest[rest.index(text):]
        return next(t for t in re.findall(r"__doPostBack\('([^']*)'", rest) if t.endswith(suffix))

    def post(self, fields=None, button=None, target=None, argument="", files=None, browser=None):
        """Posts the form back with its current fields, the given changes, and either a submit
        button (its name) or an __EVENTTARGET; from another browser (its cookies) when given."""
        data = self.fields()
        data.update(fields or {})
        if button:
            data[button] = self.form.buttons.get(button, "")
        if target:
            data["__EVENTTARGET"] = target
            data["__EVENTARGUMENT"] = argument
        action = urljoin(self.url, html.unescape(self.form.action or ""))
        return (browser or self.browser).request("POST", action, data=data, files=files)


class Browser:
    def __init__(self, base):
        self.base = base
        self.session = requests.Session()

    def request(self, method, url, **kwargs):
        response = self.session.request(method, urljoin(self.base, url), timeout=120, **kwargs)
        response.encoding = "utf-8"
        return Page(self, response)

    def get(self, url, **kwargs):
        return self.request("GET", url, **kwargs)
