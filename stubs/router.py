#!/usr/bin/env python3
"""Router stand-in: the device side of the TCP 7878 protocol of 001_LorvoRio/src/Communication.cs.
A request is STX(2), two opcode bytes, little-endian length, data, XOR checksum of opcode..data, ETX(3).
An answer is STX, blocks, ETX; a block is a marker (0x84 data, 0x85 error), a zero byte,
little-endian length, data and the XOR of its data. The device state comes from the options.
    python3 stubs/router.py [--bind ADDR] [--user U --password P] [--signal DBM] [--commands FILE]"""
import argparse, socketserver

OPS = {}  # (opcode byte 1, opcode byte 2) -> handler(opts, fields) giving the answer's data


def op(a, b):
    def register(f):
        OPS[(a, b)] = f
        return f
    return register


class Error(Exception):
    pass


def login(opts, fields):
    """Fields start with username and password; gives the fields after them."""
    if len(fields) < 2 or fields[0] != opts.user or fields[1] != opts.password:
        raise Error("Wrong username or password")
    return fields[2:]


@op(4, 8)
def signal(opts, fields):
    login(opts, fields)
    return str(opts.signal).encode()


@op(6, 1)
def command(opts, fields):
    """Runs nothing: records the command line (on stdout and in the --commands file) and answers."""
    line = login(opts, fields)[0]
    print("command: " + line, flush=True)
    if opts.commands:
        with open(opts.commands, "a") as f:
            f.write(line + "\n")
    return ("Executed: " + line).encode()


def block(data, marker=0x84):
    x = 0
    for c in data:
        x ^= c
    return bytes([marker, 0, len(data) % 256, len(data) // 256]) + data + bytes([x])


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            c = self.rfile.read(1)
            if not c:
                return
            if c != b"\x02":
                continue
            head = self.rfile.read(4)
            data = self.rfile.read(head[2] + head[3] * 256)
            tail = self.rfile.read(2)
            x = 0
            for c in head + data:
                x ^= c
            print("received opcode %d,%d data %r" % (head[0], head[1], data), flush=True)
            try:
                if tail != bytes([x, 3]):
                    raise Error("Bad checksum or end of frame")
                if (head[0], head[1]) not in OPS:
                    raise Error("Unknown opcode")
                out = block(OPS[(head[0], head[1])](self.server.opts, data.decode("latin-1").split("\r")))
            except Error as e:
                out = block(str(e).encode(), 0x85)
            self.wfile.write(b"\x02" + out + b"\x03")


if __name__ == "__main__":
    p = argparse.ArgumentParser(description="Router stand-in on TCP 7878")
    p.add_argument("--bind", default="127.0.0.1")
    p.add_argument("--user", default="admin")
    p.add_argument("--password", default="admin")
    p.add_argument("--signal", type=int, default=-65, help="signal level in dBm")
    p.add_argument("--commands", help="file that records the commands run")
    opts = p.parse_args()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer((opts.bind, 7878), Handler)
    server.daemon_threads = True
    server.opts = opts
    print("router stand-in on %s:7878" % opts.bind, flush=True)
    server.serve_forever()
