# Stand-in for Dalmevo's profile service: answers GET /ws/userProfile?token=T with
# {"username": ...} for the tokens in profiles.json beside it, and 404 for any other.
import json, os
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

PROFILES = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'profiles.json')))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        token = parse_qs(url.query).get('token', [''])[0]
        if url.path != '/ws/userProfile' or token not in PROFILES:
            self.send_error(404)
            return
        body = json.dumps({'username': PROFILES[token]}).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', 8081), Handler).serve_forever()
