#!/usr/bin/env python3
"""A plain stand-in for the account server that BriveTo logs in to (its Server setting).

It serves HTTP on 127.0.0.1 (port as the first argument, default 8080):
  GET /?md5loginaprs=CODE  the line of CODE in accounts.txt (CODE:CALLSIGN:POSITION:LATLON:FULLLATLON)
                           without its "CODE:"; an unknown code gets an empty body.
  GET /?aprsmd5qsl=CODE    the last line of CODE in qsos.txt
                           (CODE|coordinate|message|mode|callsign|freq|band|date|time_on|state|country)
                           without its "CODE|"; no line gets an empty body.
Both files, beside this one, are read at each request, so a line appended while the program runs is
a newly logged contact.
"""
import http.server
import os
import sys
import urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))


def rest_of_lines(name, code, separator):
    with open(os.path.join(HERE, name), encoding="utf-8") as f:
        fields = [line.rstrip("\r\n").split(separator, 1) for line in f]
    return [field[1] for field in fields if len(field) == 2 and field[0] == code]


def answer(query):
    values = urllib.parse.parse_qs(query)
    if "md5loginaprs" in values:
        found = rest_of_lines("accounts.txt", values["md5loginaprs"][0], ":")
        return found[0] if found else ""
    if "aprsmd5qsl" in values:
        found = rest_of_lines("qsos.txt", values["aprsmd5qsl"][0], "|")
        return found[-1] if found else ""
    return ""


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = answer(urllib.parse.urlsplit(self.path).query).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
