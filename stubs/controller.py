#!/usr/bin/env python3
"""Stand-in for the MotorFocus controller, a device that can't be had here.

  controller.py PORT ID VERSION
Makes a pseudo-terminal, links PORT to it and speaks the controller's serial protocol there:
"i" answers ID, "v" answers VERSION; a setting's query token answers its stored value;
its set token (the query token in upper case) with a value stores that value and answers it.
Lists travel as positions. Values start from this stand-in's own defaults.
"""
import os
import pty
import sys
import tty

link, device_id, version = sys.argv[1:4]
values = {"b": "20", "s": "50", "m": "1", "r": "0", "p": "10000"}

port, line_end = pty.openpty()
# Holding the line's own end open keeps the port alive while the driver closes and reopens it.
tty.setraw(line_end)
os.symlink(os.ttyname(line_end), link)
pending = b""
while True:
    pending += os.read(port, 256)
    while b"\n" in pending:
        line, pending = pending.split(b"\n", 1)
        token, _, value = line.decode("ascii").strip().partition(" ")
        if token == "i":
            reply = device_id
        elif token == "v":
            reply = version
        elif token in values:
            reply = values[token]
        elif token.lower() in values and value:
            values[token.lower()] = value
            reply = value
        else:
            continue
        os.write(port, (reply + "\n").encode("ascii"))
