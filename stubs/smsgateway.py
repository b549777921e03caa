#!/usr/bin/env python3
"""Stand-in for the SMS gateway (a GSM modem box this machine lacks), speaking the TCP protocol of
002's SMSGatewayCommunicator: one frame per connection, ended by '('. "number;text(" sends an SMS,
answered OK (NOK for a bad number, an empty text or any other frame). It prints each SMS it gets,
then closes the connection.
Usage: smsgateway.py [-l HOST:PORT]"""
import argparse, re, socketserver

def answer(frame):
    number, _, text = frame.partition(";")
    ok = bool(re.fullmatch(r"\+?\d+", number) and text)
    print("SMS to %s: %s" % (number, text) if ok else "bad SMS frame: %r" % frame, flush=True)
    return "OK" if ok else "NOK"

class Gateway(socketserver.BaseRequestHandler):
    def handle(self):
        data = b""
        while not data.endswith(b"("):
            chunk = self.request.recv(1024)
            if not chunk:
                return
            data += chunk
        self.request.sendall(answer(data[:-1].decode("ascii", "replace")).encode())

if __name__ == "__main__":
    p = argparse.ArgumentParser(description="SMS gateway stand-in")
    p.add_argument("-l", default="127.0.0.1:7879", help="HOST:PORT to listen on")
    host, port = p.parse_args().l.rsplit(":", 1)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    with socketserver.ThreadingTCPServer((host, int(port)), Gateway) as server:
        print("SMS gateway stand-in on %s:%s" % (host, port), flush=True)
        server.serve_forever()
