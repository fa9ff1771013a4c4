# Test SMTP server for MailTest: Debian's python3-aiosmtpd on 127.0.0.1, storing every mail it
# accepts in a maildir (aiosmtpd.handlers.Mailbox) and requiring AUTH (PLAIN/LOGIN without TLS)
# with one user and password.  Usage: /usr/bin/python3 smtp_server.py PORT MAILDIR USER PASSWORD
import sys, threading
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult, LoginPassword

port, maildir, user, password = sys.argv[1:5]

def authenticate(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login == user.encode() and auth_data.password == password.encode()
    return AuthResult(success=ok)

controller = Controller(Mailbox(maildir), hostname="127.0.0.1", port=int(port),
                        authenticator=authenticate, auth_required=True, auth_require_tls=False)
controller.start()
print("ready", flush=True)
threading.Event().wait()
