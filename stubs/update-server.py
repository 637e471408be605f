#!/usr/bin/env python3
"""Stand-in for the program's version server, which can't be had here.

Serves the files of FOLDER on 127.0.0.1:PORT by the path of each request's URL, whether the
request line holds a plain path or, as through a proxy setting, an absolute URL; 404 where there
is no such file. Each request is logged with its user-agent.

    python3 stubs/update-server.py PORT FOLDER
"""
import functools
import http.server
import sys
import urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

    def log_request(self, code="-", size="-"):
        self.log_message('"%s" %s user-agent: %s', self.requestline, getattr(code, "value", code), self.headers.get("User-Agent"))


port, folder = int(sys.argv[1]), sys.argv[2]
http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder)).serve_forever()
