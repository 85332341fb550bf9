#!/usr/bin/env python3
"""Stand-in for the radio module behind its Silicon Labs CP210x USB-UART bridge (a device: not
rebuilt, a plain stand-in that lets the programs run).

It opens a pseudo-terminal, links it under the port name in the current directory (under Mono,
SerialPort("COM3") opens the file COM3 there), registers itself for the WMI stand-in in
Win32_PnPEntity.txt, and answers the 0x55 0xAA frames that Class_ComIF and Transmit build, writing
one line to module.log for each command it answers. A bad CRC or another command gets no reply.
With a command after --, it runs that command and stops when it ends; else it runs until stopped.
"""
import argparse
import os
import pty
import signal
import subprocess
import sys
import threading
import tty

PNP_FILE = "Win32_PnPEntity.txt"
LOG_FILE = "module.log"


def calc_crc(data):
    crc = 0
    for b in data:
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if (b ^ crc) & 1 else crc >> 1
            b >>= 1
    return crc


class Module:
    def __init__(self, args):
        self.kind = args.kind
        self.energy = args.energy
        # The settings block in the layout that 0x30 writes: radio ID 0-3, power 7, channel in the
        # high nibble of 8, baud rate code 0x28, parity code 0x29, flow 0x2A.
        self.block = bytearray(56)
        self.block[0:4] = args.id
        self.block[7] = 3
        self.block[8] = args.channel << 4
        self.block[0x28] = 2
        # The pairing block in the layout that Cmd32_UartSend writes: source ID 0-3, 0x80 at 5.
        self.pairing = bytearray(86)
        self.pairing[0:4] = args.id
        self.pairing[5] = 0x80
        self.log = open(LOG_FILE, "w", buffering=1)

    def reply(self, req, body):
        n = 8 + len(body) + 2
        head = [0x55, 0xAA, n & 0xFF, n >> 8, req[4], req[5], req[6]]
        data = bytes(head + [sum(head) & 0xFF]) + bytes(body)
        crc = calc_crc(data)
        return data + bytes([crc & 0xFF, crc >> 8])

    def answer(self, req):
        cmd, body = req[4], req[8:-2]
        if cmd == 0xB9:
            status = bytearray(32)
            status[30] = self.kind << 4
            return self.reply(req, status), "B9"
        if cmd == 0xB0:
            return self.reply(req, self.block), "B0"
        if cmd == 0xB2:
            return self.reply(req, self.pairing), "B2"
        if cmd == 0x30:
            self.block[:] = body[:56]
            return self.reply(req, b""), "30 ch=%d" % (self.block[8] >> 4)
        if cmd == 0x2A and body[:2] == b"\x0f\x5a":
            if body[3] == 0x7D:
                inner = bytearray(b"\x0f\x5a" + bytes([20, 0x7D, body[4]]) + b"\xff" * 8 + bytes(7))
                inner[13] = self.kind << 4
                return self.reply(req, inner), "2A 7D"
            if body[3] == 0x16:
                ch = self.block[8] >> 4
                energy = self.energy[ch] << 1 if self.kind == 0x5 else self.energy[ch]
                return self.reply(req, [energy & 0xFF]), "2A 16 ch=%d" % ch
        return None, None

    def serve(self, master):
        buf = bytearray()
        while True:
            try:
                buf += os.read(master, 4096)
            except OSError:
                return
            while True:
                start = buf.find(b"\x55\xaa")
                if start < 0:
                    del buf[:-1]
                    break
                del buf[:start]
                if len(buf) < 4:
                    break
                n = buf[2] | buf[3] << 8
                if n < 10:
                    del buf[:1]
                    continue
                if len(buf) < n:
                    break
                req = bytes(buf[:n])
                if calc_crc(req[:-2]) != req[-2] | req[-1] << 8:
                    del buf[:1]
                    continue
                del buf[:n]
                data, line = self.answer(req)
                if data:
                    os.write(master, data)
                    self.log.write(line + "\n")


def main():
    p = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    p.add_argument("--port", default="COM3")
    p.add_argument("--kind", type=lambda s: int(s, 16), default=0x8,
                   help="the module's kind nibble: 8 or A is type 1, 5 is type 2")
    p.add_argument("--id", type=bytes.fromhex, default=bytes.fromhex("01020304"), help="radio ID, 8 hex digits")
    p.add_argument("--channel", type=int, default=0, help="starting channel 0-15")
    p.add_argument("--energy", type=lambda s: [int(v) for v in s.split(",")], default=[40] * 16,
                   help="energy on channels 0-15, comma-separated")
    p.add_argument("command", nargs="*", help="after --: the program to run against the module")
    args = p.parse_args()

    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    module = Module(args)
    master, slave = pty.openpty()
    tty.setraw(slave)
    entry = "Silicon Labs CP210x USB to UART Bridge (%s)" % args.port
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    with open(PNP_FILE, "a") as f:
        f.write(entry + "\n")
    threading.Thread(target=module.serve, args=(master,), daemon=True).start()
    try:
        if args.command:
            return subprocess.call(args.command)
        threading.Event().wait()
    except KeyboardInterrupt:
        return 0
    finally:
        os.remove(args.port)
        with open(PNP_FILE) as f:
            lines = [l for l in f.read().splitlines() if l != entry]
        with open(PNP_FILE, "w") as f:
            f.write("".join(l + "\n" for l in lines))


if __name__ == "__main__":
    sys.exit(main())
