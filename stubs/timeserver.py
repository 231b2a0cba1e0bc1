#!/usr/bin/env python3
"""Replacement for the internet time server that MainView asks for the date: it answers any GET
with "0=<milliseconds since 1970>" from this machine's clock. The game reaches it as its HTTP
proxy (http_proxy), so the URL in the code stays as it is; an https tunnel is refused.

Usage: timeserver.py [PORT]   (PORT 0 picks a free one; the port is printed on the first line)
"""
import http.server
import sys
import time


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = ("0=%d" % int(time.time() * 1000)).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8631), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
