"""A local SMTP server that keeps every message it receives (the site reaches it through the
mail settings of the tests' copy)."""
import socketserver
import threading
import time
from email import policy
from email.parser import BytesParser


class SmtpSink:
    def __init__(self):
        self.messages = []
        sink = self

        class Handler(socketserver.StreamRequestHandler):
            def handle(self):
                rcpts = []
                self.wfile.write(b"220 sink\r\n")
                for line in self.rfile:
                    verb = line[:4].upper()
                    if verb == b"RCPT":
                        rcpts.append(line.split(b":", 1)[1].strip().strip(b"<>").decode())
                    if verb == b"DATA":
                        self.wfile.write(b"354 go on\r\n")
                        data = b""
                        for part in self.rfile:
                            if part == b".\r\n":
                                break
                            data += part[1:] if part.startswith(b"..") else part
                        message = BytesParser(policy=policy.default).parsebytes(data)
                        message.recipients = rcpts
                        sink.messages.append(message)
                        rcpts = []
                    if verb == b"QUIT":
                        self.wfile.write(b"221 bye\r\n")
                        return
                    self.wfile.write(b"250 ok\r\n")

        self.server = socketserver.ThreadingTCPServer(("127.0.0.1", 0), Handler)
        self.server.daemon_threads = True
        self.port = self.server.server_address[1]
        threading.Thread(target=self.server.serve_forever, daemon=True).start()

    def wait(self, count, timeout=20):
        """Waits until count messages have arrived, and returns them all."""
        end = time.time() + timeout
        while len(self.messages) < count and time.time() < end:
            time.sleep(0.1)
        return self.messages

    @staticmethod
    def body(message):
        return message.get_body(("html", "plain")).get_content()
