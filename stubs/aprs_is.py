#!/usr/bin/env python3
"""A small replacement for an APRS-IS server, for running and testing BriveTo on this machine.

TCP on 127.0.0.1 (port as the first argument, default 14580), text lines ending in "\\n" ("\\r" is
dropped), several clients at once:
  - on connect, and every 20 s after as a keepalive, it sends a server line with the date and " GMT ";
  - a line "user CALL pass CODE ..." is the login: "# logresp CALL verified, server STANDIN" when CODE
    is the APRS-IS passcode of CALL's base callsign, else "... unverified ..."; where two logins
    arrive joined in one line, the first decides;
  - any other line of a verified client is a packet: it is printed and sent on to every other
    verified client; an unverified client's packets are dropped, and lines starting with "#" ignored.
"""
import socketserver
import sys
import threading
import time

clients = set()
clients_lock = threading.Lock()


def passcode(call):
    base = call.split("-")[0].upper()
    code = 0x73E2
    for i in range(0, len(base), 2):
        code ^= ord(base[i]) << 8
        if i + 1 < len(base):
            code ^= ord(base[i + 1])
    return code & 0x7FFF


class Client(socketserver.StreamRequestHandler):
    def send(self, line):
        with self.write_lock:
            self.wfile.write((line + "\r\n").encode("latin-1"))

    def banner(self):
        return time.strftime("# stand-in %d %b %Y %H:%M:%S GMT STANDIN ", time.gmtime()) + "127.0.0.1:%d" % PORT

    def keepalive(self):
        while not self.closed.wait(20):
            try:
                self.send(self.banner())
            except OSError:
                return

    def login(self, line):
        words = line.split()
        call = words[1] if len(words) > 1 else ""
        code = words[3] if len(words) > 3 and words[2] == "pass" else ""
        self.verified = code.lstrip("-").isdigit() and int(code) == passcode(call)
        self.send("# logresp %s %s, server STANDIN" % (call, "verified" if self.verified else "unverified"))

    def handle(self):
        self.write_lock = threading.Lock()
        self.closed = threading.Event()
        self.verified = False
        self.send(self.banner())
        threading.Thread(target=self.keepalive, daemon=True).start()
        with clients_lock:
            clients.add(self)
        try:
            for raw in self.rfile:
                line = raw.decode("latin-1").replace("\r", "").rstrip("\n")
                if line.startswith("user "):
                    self.login(line)
                elif line and not line.startswith("#") and self.verified:
                    print(line, flush=True)
                    with clients_lock:
                        others = [c for c in clients if c is not self and c.verified]
                    for other in others:
                        try:
                            other.send(line)
                        except OSError:
                            pass
        finally:
            self.closed.set()
            with clients_lock:
                clients.discard(self)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 14580
    Server(("127.0.0.1", PORT), Client).serve_forever()
