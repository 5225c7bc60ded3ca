// Stand-in for the SMTP server that takes the approval mail: built on npm's smtp-server, on
// 127.0.0.1:587 with STARTTLS (MAIL_KEY, MAIL_CERT), any login accepted, and each message kept
// as an .eml file in MAIL_DIR.
'use strict';
const fs = require('fs');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const dir = process.env.MAIL_DIR;
fs.mkdirSync(dir, { recursive: true });
let count = 0;

const server = new SMTPServer({
  key: fs.readFileSync(process.env.MAIL_KEY),
  cert: fs.readFileSync(process.env.MAIL_CERT),
  // Mono's SmtpClient asks for TLS 1.0, which OpenSSL 3 refuses unless told otherwise.
  minVersion: 'TLSv1',
  ciphers: 'DEFAULT@SECLEVEL=0',
  authMethods: ['PLAIN', 'LOGIN'],
  onAuth(auth, session, callback) {
    callback(null, { user: auth.username });
  },
  onData(stream, session, callback) {
    const file = path.join(dir, `${Date.now()}-${++count}.eml`);
    const out = fs.createWriteStream(file);
    stream.pipe(out);
    out.on('finish', () => {
      console.log(`${session.user} -> ${session.envelope.rcptTo.map(r => r.address).join(', ')}: ${file}`);
      callback();
    });
    out.on('error', callback);
  },
});
server.on('error', err => console.error(err.message));
server.listen(587, '127.0.0.1');
