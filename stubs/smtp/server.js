// Stand-in for the mail server (smtp.gmail.com:587): accepts STARTTLS and any login on 127.0.0.1:587
// and writes each message it receives to a file in MAIL_DIR, one file a message.
const fs = require('fs');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const mailDir = process.env.MAIL_DIR;
fs.mkdirSync(mailDir, { recursive: true });
let count = 0;

const server = new SMTPServer({
    key: fs.readFileSync(process.env.TLS_KEY),
    cert: fs.readFileSync(process.env.TLS_CERT),
    // Mono's SmtpClient offers only TLS 1.0
    minVersion: 'TLSv1',
    ciphers: 'DEFAULT@SECLEVEL=0',
    authOptional: true,
    onAuth(auth, session, callback) {
        callback(null, { user: auth.username });
    },
    onData(stream, session, callback) {
        const chunks = [];
        stream.on('data', chunk => chunks.push(chunk));
        stream.on('end', () => {
            const file = path.join(mailDir, `${Date.now()}-${process.pid}-${++count}.eml`);
            const envelope = `X-Envelope-To: ${session.envelope.rcptTo.map(r => r.address).join(', ')}\r\n`;
            fs.writeFileSync(file, envelope + Buffer.concat(chunks).toString());
            callback();
        });
    }
});

server.listen(587, '127.0.0.1');
