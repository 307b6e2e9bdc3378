#!/usr/bin/python3
"""Stand-in for the device update service and its FTP server, written for this project.

The program posts a device's data (licenseNr, softwareVersion, pcbIssue, kernelVersion,
firmwareVersion, fpgaVersion, ubootVersion, ...) to /license/Service/DeviceUpdateRequest.php and
reads an <FTPInfo> answer that names the FTP server and the files to fetch from it. This script
answers from what it receives and the files under its root folder, which it also serves by FTP
(pyftpdlib, Debian's python3-pyftpdlib):

  suite/version.txt   the newest program version; an older softwareVersion gets a message
  mk1/, mk2/          the update of a device with PCB issue <= 8 / 9: sdt270app.rN (firmware),
                      uImage.rN (kernel), *.bit*.rN (FPGA), u-boot.bin.revN (boot loader), each
                      offered when N differs from the version the device reports; lib/,
                      programs/ and tar/ hold the libraries, programs and archives, always offered.

Usage: update_server.py ROOT [--http-port 8021] [--ftp-port 2121] [--user update --password update]
Prints "ready" when both servers listen on 127.0.0.1.
"""
import argparse
import os
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs
from xml.sax.saxutils import escape

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

KINDS = [  # element prefix, file name pattern, version field the device reports
    ("firmware", re.compile(r"^sdt270app\."), "firmwareVersion"),
    ("kernel", re.compile(r"^uImage\."), "kernelVersion"),
    ("fpga", re.compile(r"\.bit"), "fpgaVersion"),
    ("uboot", re.compile(r"^u-boot\."), "ubootVersion"),
]
LISTS = [("lib", "libImages", "libImage"), ("programs", "programImages", "programImage"),
         ("tar", "tarImages", "tarImage")]


def revision(name):
    m = re.search(r"\.r(?:ev)?(\d+)$", name)
    return m.group(1) if m else ""


def version_tuple(text):
    return tuple(int(p) for p in re.findall(r"\d+", text or ""))


def answer(root, fields, ftp_address, user, password):
    get = lambda k: fields.get(k, [""])[0]
    out = ["<FTPInfo>", "<licence_nr>%s</licence_nr>" % escape(get("licenseNr")),
           "<server>%s</server>" % ftp_address, "<username>%s</username>" % escape(user),
           "<passwd>%s</passwd>" % escape(password)]
    messages = []
    version_file = os.path.join(root, "suite", "version.txt")
    if os.path.isfile(version_file):
        newest = open(version_file).read().strip()
        if version_tuple(get("softwareVersion")) < version_tuple(newest):
            messages.append("Version %s of the program is available." % newest)
    issue = get("pcbIssue")
    model = "mk1" if issue.isdigit() and int(issue) <= 8 else "mk2" if issue == "9" else None
    folder = os.path.join(root, model) if model else None
    if folder and os.path.isdir(folder):
        offered = 0
        for name in sorted(os.listdir(folder)):
            if not os.path.isfile(os.path.join(folder, name)):
                continue
            for kind, pattern, field in KINDS:
                if pattern.search(name) and revision(name) != get(field):
                    out.append("<%sPath>%s</%sPath><%sFileName>%s</%sFileName>"
                               % (kind, model, kind, kind, escape(name), kind))
                    offered += 1
                    break
        for sub, group, item in LISTS:
            path = os.path.join(folder, sub)
            names = sorted(os.listdir(path)) if os.path.isdir(path) else []
            prefix = item[:-5]
            out.append("<%s>" % group)
            for name in names:
                out.append("<%s><%sPath>%s/%s</%sPath><%sFileName>%s</%sFileName></%s>"
                           % (item, prefix, model, sub, prefix, prefix, escape(name), prefix, item))
            out.append("</%s>" % group)
        if offered:
            messages.append("An update of the device is available.")
    out.append("<message>%s</message>" % escape(" ".join(messages)))
    out.append("</FTPInfo>")
    return "".join(out)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("root")
    parser.add_argument("--http-port", type=int, default=8021)
    parser.add_argument("--ftp-port", type=int, default=2121)
    parser.add_argument("--user", default="update")
    parser.add_argument("--password", default="update")
    args = parser.parse_args()
    root = os.path.abspath(args.root)

    authorizer = DummyAuthorizer()
    authorizer.add_user(args.user, args.password, root, perm="elr")
    class Handler(FTPHandler):
        # The client asks for binary transfers; FtpWebRequest under Mono asks SIZE before it
        # sends TYPE I, so the session starts in binary.
        def on_login(self, username):
            self._current_type = "i"

    handler = Handler
    handler.authorizer = authorizer
    ftp = FTPServer(("127.0.0.1", args.ftp_port), handler)

    class Service(BaseHTTPRequestHandler):
        def do_POST(self):
            if self.path.split("?")[0] != "/license/Service/DeviceUpdateRequest.php":
                self.send_error(404)
                return
            length = int(self.headers.get("Content-Length", "0"))
            fields = parse_qs(self.rfile.read(length).decode("ascii", "replace"), keep_blank_values=True)
            body = answer(root, fields, "127.0.0.1:%d" % args.ftp_port, args.user, args.password).encode("utf-8")
            self.send_response(200)
            self.send_header("Content-Type", "text/xml; charset=utf-8")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, fmt, *a):
            sys.stderr.write("update service: " + fmt % a + "\n")

    http = ThreadingHTTPServer(("127.0.0.1", args.http_port), Service)
    threading.Thread(target=http.serve_forever, daemon=True).start()
    print("ready", flush=True)
    ftp.serve_forever()


if __name__ == "__main__":
    main()
