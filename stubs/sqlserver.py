#!/usr/bin/env python3
# Stand-in for SQL Server: sqlserver.py PORT SCRIPT.sql... listens on 127.0.0.1 and hands each query to SQLite.
import socketserver, sqlite3, struct, sys

db = sqlite3.connect(':memory:', check_same_thread=False)
for script in sys.argv[2:]:
    db.executescript(open(script).read())
COLLATION = bytes([9, 4, 0xD0, 0, 0x34])
text = lambda s: bytes([len(s)]) + s.encode('utf-16-le')
done = lambda status, count: struct.pack('<BHHQ', 0xFD, status, 0, count)


def nvarchar(v):
    b = str(v).encode('utf-16-le')
    return b'\xff\xff' if v is None else struct.pack('<H', len(b)) + b


def query(data):  # sp_executesql: statement, declarations, parameters
    i = int.from_bytes(data[:4], 'little') + 6  # past ALL_HEADERS, procedure id and options
    values = []
    while i < len(data):
        n = i + 1 + data[i] * 2
        size = int.from_bytes(data[n + 9:n + 11], 'little')  # past status, type, max length, collation; name without '@'
        values.append((data[i + 3:n].decode('utf-16-le'), None if size == 0xFFFF else data[n + 11:n + 11 + size].decode('utf-16-le')))
        i = n + 11 + size % 0xFFFF
    cur = db.execute(values[0][1], dict(values[2:]))
    rows = cur.fetchall()
    return (b'\x81' + struct.pack('<H', len(cur.description))
            + b''.join(struct.pack('<IHBH', 0, 1, 0xE7, 8000) + COLLATION + text(c[0]) for c in cur.description)
            + b''.join(b'\xd1' + b''.join(map(nvarchar, row)) for row in rows) + done(0x10, len(rows)))


class Tds(socketserver.StreamRequestHandler):
    def handle(self):
        while True:
            head, data = b'\0\0', b''
            while not head[1] & 1:  # until the message's last packet
                head = self.rfile.read(8)
                if len(head) < 8:
                    return
                data += self.rfile.read(int.from_bytes(head[2:4], 'big') - 8)
            if head[0] == 0x12:  # PRELOGIN: VERSION, ENCRYPTION not supported
                reply = bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF]) + bytes(6) + b'\2'
            elif head[0] == 0x10:  # LOGIN7: collation, LOGINACK, DONE
                ack = b'\1\x74\0\0\4' + text('sqlite') + bytes(4)
                reply = b'\xe3\x08\0\7\5' + COLLATION + b'\0\xad' + struct.pack('<H', len(ack)) + ack + done(0, 0)
            else:
                reply = query(data)
            self.wfile.write(struct.pack('>BBHI', 4, 1, len(reply) + 8, 0) + reply)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Tds).serve_forever()
