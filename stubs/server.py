#!/usr/bin/env python3
"""Stand-in for the servers Seating Arrangement for Weddings talks to, which cannot be reached here.

The program reaches it as an HTTP proxy (http_proxy=http://127.0.0.1:PORT, which Mono's WebClient
honours), so no URL in the program changes. By host:
  data.updates.example       serves the update files from --updates (version.xml, <version>/SeatArrLib.dll)
  data.planner-help.example  /sa7/register_event/: records the posted event registration in --records
  data.floorplans.example    /activate/: the licence server; always refuses (no record found)
  data.sponsor-host.example  /SpecialOffers/: a plain page; /Ads/: a small list of ads
Usage: python3 stubs/server.py [--port 8080] [--updates stubs/updates] [--records stubs/registrations.txt]
"""
import argparse
import datetime
import os
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))

REFUSAL = ("<GalteTor><Registration><RecordsFound>0</RecordsFound>"
           "<EmailVerified>0</EmailVerified></Registration></GalteTor>")

SPECIAL_OFFERS = """<html><head><title>Special Offers</title></head><body>
<h2>Special Offers</h2>
<p>Offer {req}: no sponsor offers are published on this stand-in server.</p>
</body></html>"""

ADS = """<Ads>
<Ad Title="Plan your tables" Text="Try the Add Tables command in the Task Manager." Url="http://www.planner-help.example/support.htm" StartTime="2020-01-01T00:00:00" EndTime="2099-12-31T00:00:00"/>
<Ad Title="Print place cards" Text="Print &gt; Place Cards prints a card for every seated party." Url="http://www.planner-help.example/support.htm" StartTime="2020-01-01T00:00:00" EndTime="2099-12-31T00:00:00"/>
</Ads>"""


class Handler(BaseHTTPRequestHandler):
    def target(self):
        url = urllib.parse.urlsplit(self.path)
        host = url.hostname or self.headers.get("Host", "").split(":")[0]
        return host, url.path, urllib.parse.parse_qs(url.query)

    def answer(self, status, body, content_type="text/html; charset=utf-8"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        host, path, query = self.target()
        if host == "data.updates.example" and path.startswith("/Downloads/Updates/"):
            relative = path[len("/Downloads/Updates/"):]
            root = os.path.abspath(self.server.updates)
            file = os.path.abspath(os.path.join(root, relative))
            if file.startswith(root + os.sep) and os.path.isfile(file):
                with open(file, "rb") as f:
                    return self.answer(200, f.read(), "application/octet-stream")
        elif host == "data.sponsor-host.example" and path.startswith("/SpecialOffers/"):
            return self.answer(200, SPECIAL_OFFERS.format(req=query.get("REQ", ["0"])[0]))
        elif host == "data.sponsor-host.example" and path.startswith("/Ads/"):
            return self.answer(200, ADS, "text/xml; charset=utf-8")
        self.answer(404, "Not found")

    def do_POST(self):
        host, path, _ = self.target()
        length = int(self.headers.get("Content-Length", "0"))
        values = urllib.parse.parse_qs(self.rfile.read(length).decode("utf-8"), keep_blank_values=True)
        if host == "data.planner-help.example" and path.startswith("/sa7/register_event/"):
            with open(self.server.records, "a", encoding="utf-8") as f:
                f.write("# %s\n" % datetime.datetime.now().isoformat(timespec="seconds"))
                for key, value in values.items():
                    f.write("%s\t%s\n" % (key, value[0].replace("\r", "").replace("\n", "\\n")))
            return self.answer(200, "OK")
        if host == "data.floorplans.example" and path.startswith("/activate/"):
            return self.answer(200, REFUSAL, "text/xml; charset=utf-8")
        self.answer(404, "Not found")


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the program's servers")
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--updates", default=os.path.join(HERE, "updates"))
    parser.add_argument("--records", default=os.path.join(HERE, "registrations.txt"))
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.updates = args.updates
    server.records = args.records
    print("stand-in server on 127.0.0.1:%d, updates from %s" % (args.port, args.updates), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
