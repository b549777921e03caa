#!/usr/bin/env python3
"""Router stand-in: the device side of the TCP 7878 protocol of 001_LorvoRio/src/Communication.cs.
A request is STX(2), two opcode bytes, little-endian length, data, XOR checksum of opcode..data, ETX(3).
An answer is STX, blocks, ETX; a block is a marker (0x84 data, 0x85 error), a zero byte,
little-endian length, data and the XOR of its data. The device state comes from the options.
It also answers the network scan's enquiry on UDP 7477 (Broadcast.cs), see Enquiry.
An upload (5,1 firmware, 5,2 configuration) gets ACK (6), then the file's bytes come raw; a command (6,1) is recorded and answered.
    python3 stubs/router.py [--bind ADDR] [--user U --password P] [--signal DBM] [--model M] [--files DIR] [--commands FILE] [--block N] ..."""
import argparse, os, socketserver, threading, time

STARTED = time.time()

OPS = {}  # (opcode byte 1, opcode byte 2) -> handler(opts, fields) giving the answer's data (or it and a reader)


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


@op(4, 4)
def info(opts, fields):
    """The status in RouterParams' format: Key=Value lines."""
    login(opts, fields)
    u = os.uname()
    state = dict(Model=opts.model, FirmwareVersion=opts.firmware, KernelVersion=u.version, KernelRelease=u.release,
                 UpTime=int(time.time() - STARTED), IPAddress=opts.bind, SubnetMask=opts.netmask, RouterID=opts.serial,
                 Signal_info=opts.signal)
    return "".join("%s=%s\n" % kv for kv in state.items()).encode()


def upload(opts, fields, kind):
    """Fields: credentials and the file's size. Answers ACK and a reader for the bytes that follow,
    which keeps them as the file <kind> in the --files folder."""
    size = int(login(opts, fields)[0])

    def receive(rfile):
        data = rfile.read(size)
        if len(data) != size:
            raise Error("File incomplete")
        with open(os.path.join(opts.files, kind), "wb") as f:
            f.write(data)
        return ("Stored %d bytes of %s" % (size, kind)).encode()
    return b"\x06", receive


@op(5, 1)
def firmware(opts, fields):
    return upload(opts, fields, "firmware")


@op(5, 2)
def config(opts, fields):
    return upload(opts, fields, "config")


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
                out = OPS[(head[0], head[1])](self.server.opts, data.decode("latin-1").split("\r"))
                if isinstance(out, tuple):  # the answer, and a reader of what follows the frame
                    self.wfile.write(b"\x02" + block(out[0]) + b"\x03")
                    out = out[1](self.rfile)
                n = self.server.opts.block or len(out) or 1
                out = b"".join(block(out[i:i + n]) for i in range(0, max(len(out), 1), n))
            except Error as e:
                out = block(str(e).encode(), 0x85)
            self.wfile.write(b"\x02" + out + b"\x03")


class Enquiry(socketserver.BaseRequestHandler):
    """UDP 7477: the scan's enquiry is a frame with opcode 4,4 and no data. The answer, to the
    sender's address and port, is STX, 0x84, 4, little-endian length, CR-separated fields (address,
    netmask, serial, model and firmware as Key=Value, then the dial-up settings by position), XOR, ETX."""
    def handle(self):
        data, sock = self.request
        if data[:3] != b"\x02\x04\x04":
            return
        o = self.server.opts
        fields = ["IPadd=" + o.bind, "NMadd=" + o.netmask, "Router_id=" + o.serial, "Model_name=" + o.model,
                  "Firmware_version=" + o.firmware] + o.dialup.split(",")
        sock.sendto(b"\x02\x84\x04" + block(("\r".join(fields) + "\r").encode())[2:] + b"\x03", self.client_address)


if __name__ == "__main__":
    p = argparse.ArgumentParser(description="Router stand-in on TCP 7878 and UDP 7477")
    p.add_argument("--bind", default="127.0.0.1")
    p.add_argument("--user", default="admin")
    p.add_argument("--password", default="admin")
    p.add_argument("--signal", type=int, default=-65, help="signal level in dBm")
    p.add_argument("--model", default="R-100")
    p.add_argument("--firmware", default="1.0")
    p.add_argument("--serial", default="SN0001")
    p.add_argument("--netmask", default="255.0.0.0")
    p.add_argument("--dialup", default="internet,gprs,gprs,pap,ATZ,*99***1#,3,true,start",
                   help="provider,user,password,auth,init string,dial string,retries,enabled,start")
    p.add_argument("--files", default=".", help="folder that keeps uploaded files")
    p.add_argument("--commands", help="file that records the commands run")
    p.add_argument("--block", type=int, help="most data bytes in one block; a longer answer goes in several")
    opts = p.parse_args()
    socketserver.ThreadingUDPServer.allow_reuse_address = True  # the scanning program binds *:7477 too
    udp = socketserver.ThreadingUDPServer((opts.bind, 7477), Enquiry)
    udp.opts = opts
    threading.Thread(target=udp.serve_forever, daemon=True).start()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer((opts.bind, 7878), Handler)
    server.daemon_threads = True
    server.opts = opts
    print("router stand-in on %s:7878" % opts.bind, flush=True)
    server.serve_forever()
