"""Stand-in for the app's web servers, which can't be had here: serves the folder www/ beside this
file (or FOLDER) on 127.0.0.1 to the requests sent through the http_proxy setting (absolute-URI requests,
answered by path whatever the host). "/" answers 200 (the connectivity probes); a missing file 404.
Usage: python3 server.py [PORT [FOLDER]]"""
import functools, http.server, os, sys, urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

    def log_message(self, format, *args):
        pass


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
folder = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")
server = http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder))
print("web stand-in on 127.0.0.1:%d" % port, flush=True)
server.serve_forever()
