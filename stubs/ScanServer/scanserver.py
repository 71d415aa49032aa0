#!/usr/bin/env python3
"""Stand-in for the scanning server (a server that scans and deploys to other machines, which is not
rebuilt here). It registers itself in tsysASServers, answers on its listen port so that the console
finds the service up, and takes the scan requests the console leaves in the database (ScanNow flags and
tsysscanqueue rows): it records each one in its log and clears it. It also sends the console's mail
(tsysMailConfig, tsysreports): a test mail when the settings changed, the reports asked for by Mailnow or
SendNow, each with the report's rows as CSV, through the SMTP server that is set, which must be on this
machine; and, as the helpdesk's mail server, it tests the helpdesk mail accounts (htblemailaccounts) against
their servers when these are on this machine. Nothing is sent to any other address."""
import csv, io, os, smtplib, socket, subprocess, sys, threading, time
import base64, hashlib, imaplib, poplib, re, struct
from email.message import EmailMessage

NAME = os.environ.get('SCANSERVER_NAME', 'localhost')
PORT = int(os.environ.get('SCANSERVER_PORT', '9524'))
MYCNF = sys.argv[1]            # the database's client settings (socket, port)
DATABASE = sys.argv[2]
LOG = sys.argv[3]


def sql(statement):
    out = subprocess.run(['mariadb', '--defaults-file=' + MYCNF, '-u', 'root', '-N', '-B', DATABASE, '-e', statement],
                         capture_output=True, text=True)
    return [line.split('\t') for line in out.stdout.splitlines() if line]


def log(text):
    with open(LOG, 'a') as f:
        f.write(time.strftime('%Y-%m-%d %H:%M:%S ') + text + '\n')


def listen():
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(('127.0.0.1', PORT))
    server.listen(16)
    while True:
        connection, _ = server.accept()
        connection.close()


def take_requests():
    tables = sql("SELECT table_name, column_name FROM information_schema.columns WHERE table_schema = DATABASE() "
                 "AND column_name IN ('ScanNow', 'IPscannow', 'AssetGroupsScannow')")
    for table, column in tables:
        for row in sql("SELECT * FROM `%s` WHERE `%s` = 1" % (table, column)):
            log('scan requested: %s %s' % (table, ' | '.join(row)))
        sql("UPDATE `%s` SET `%s` = 0 WHERE `%s` = 1" % (table, column, column))
    for row in sql("SELECT Scantarget, Type FROM tsysscanqueue WHERE Servername = '%s'" % NAME):
        log('queued scan taken: target %s type %s' % tuple(row))
    sql("DELETE FROM tsysscanqueue WHERE Servername = '%s'" % NAME)
    # The warranty rescans asked for (tsysWarrantyQueue rows), taken the same way.
    for (asset,) in sql("SELECT DISTINCT AssetID FROM tsysWarrantyQueue"):
        log('warranty rescan taken: asset %s' % asset)
        sql("DELETE FROM tsysWarrantyQueue WHERE AssetID = %s" % asset)


def q(value):
    return "'" + value.replace("'", "''") + "'"


def send(config, to, subject, text, attachment=None):
    server, port, sender, display = config
    if server not in ('127.0.0.1', 'localhost', '::1'):
        raise Exception('Only a mail server on this machine is used, not %s.' % server)
    message = EmailMessage()
    message['From'] = '%s <%s>' % (display, sender) if display not in ('', 'NULL') else sender
    message['To'] = ', '.join(to)
    message['Subject'] = subject
    message.set_content(text)
    if attachment:
        message.add_attachment(attachment[1].encode('utf-8'), maintype='text', subtype='csv', filename=attachment[0])
    with smtplib.SMTP(server, int(port) if port not in ('', 'NULL') else 25, timeout=30) as smtp:
        smtp.send_message(message)


def report_csv(report):
    out = subprocess.run(['mariadb', '--defaults-file=' + MYCNF, '-u', 'root', '-B', DATABASE, '-e', 'CALL `%s`()' % report.replace('`', '')],
                         capture_output=True, text=True)
    if out.returncode != 0:
        raise Exception(out.stderr.strip())
    text = io.StringIO()
    csv.writer(text).writerows(line.split('\t') for line in out.stdout.splitlines())
    return text.getvalue()


def take_mail():
    """The mail server's work: a test mail after the settings changed (Error = -1), then the reports."""
    rows = sql("SELECT SMTPServer, SMTPPort, SMTPFROM, SMTPFROMDisplay, Error, Mailnow FROM tsysMailConfig WHERE Servername = %s" % q(NAME))
    if not rows:
        return
    config, error, mailnow = rows[0][:4], rows[0][4], rows[0][5] == '1'
    if error == '-1' or mailnow:
        try:
            send(config, [config[2]], 'Test mail', 'The mail settings of %s work.' % NAME)
            sql("UPDATE tsysMailConfig SET Error = 0, ErrorText = '', LastTried = NOW() WHERE Servername = %s" % q(NAME))
            log('test mail sent through %s:%s' % (config[0], config[1]))
        except Exception as e:
            sql("UPDATE tsysMailConfig SET Error = 1, ErrorText = %s, LastTried = NOW() WHERE Servername = %s" % (q(str(e)), q(NAME)))
            log('test mail failed: %s' % e)
    reports = sql("SELECT Reportquery, Reporttitle, IFNULL(Mailgroup, '') FROM tsysreports WHERE Sendmail = 1 AND AlertType = 1%s"
                  % ('' if mailnow else ' AND SendNow = 1'))
    for report, title, group in reports:
        try:
            members = sql("SELECT Members FROM tsysMailgroups WHERE Mailgroup = %s" % q(group))
            to = [m.strip() for m in (members[0][0] if members else '').replace(';', ',').split(',') if m.strip()]
            if not to:
                raise Exception('No mail group members.')
            send(config, to, title, 'The report %s is attached.' % title, (report + '.csv', report_csv(report)))
            sql("UPDATE tsysreports SET SendNow = 0, LastAlert = NOW(), ExportError = NULL, ErrorDate = NULL WHERE Reportquery = %s" % q(report))
            log('report %s mailed to %s' % (report, ', '.join(to)))
        except Exception as e:
            sql("UPDATE tsysreports SET SendNow = 0, ExportError = %s, ErrorDate = NOW() WHERE Reportquery = %s" % (q(str(e)), q(report)))
            log('report %s not mailed: %s' % (report, e))
    if mailnow:
        sql("UPDATE tsysMailConfig SET Mailnow = 0 WHERE Servername = %s" % q(NAME))


def stored_password(value, keyhash):
    """A password as the console stores it (AES-256-CBC under site/App_Data/credentials.key, the IV first,
    Base64); None when it was stored under another key."""
    if value == '':
        return ''
    key = base64.b64decode(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), '../../site/App_Data/credentials.key')).read())
    if keyhash != '' and int(keyhash) != struct.unpack('<i', hashlib.sha256(key).digest()[:4])[0]:
        return None
    data = base64.b64decode(value)
    out = subprocess.run(['openssl', 'enc', '-d', '-aes-256-cbc', '-K', key.hex(), '-iv', data[:16].hex()],
                         input=data[16:], capture_output=True, check=True)
    return out.stdout.decode()


def test_incoming(protocol, server, port, ssl, auth, user, password, folders):
    """The incoming error code: 0 ok, 2 no connection, 3/4/5 the inbox/archive/trash folder not found,
    6 login failed, 7 the password is under another key. Protocol 1 is POP3, else IMAP."""
    if password is None:
        return 7
    pop = protocol == '1'
    try:
        if pop:
            box = (poplib.POP3_SSL if ssl == '2' else poplib.POP3)(server, int(port), timeout=10)
        else:
            box = (imaplib.IMAP4_SSL if ssl == '2' else imaplib.IMAP4)(server, int(port), timeout=10)
        if ssl == '1' and pop:
            box.stls()
        elif ssl == '1':
            box.starttls()
    except Exception:
        return 2
    try:
        if auth == '1' and pop:
            box.user(user)
            box.pass_(password)
        elif auth == '1':
            box.login(user, password)
        for code, names in [] if pop else folders:
            if any(box.select(name, readonly=True)[0] != 'OK' for name in re.split('[;,]', names) if name):
                return code
        return 0
    except Exception:
        return 6


def test_outgoing(server, port, ssl, auth, user, password):
    """The outgoing error code: 0 ok, 7 the password is under another key, 8 no connection, 9 login
    failed, 10 TLS failed."""
    if password is None:
        return 7
    try:
        smtp = (smtplib.SMTP_SSL if ssl == '2' else smtplib.SMTP)(server, int(port), timeout=10)
    except Exception:
        return 8
    with smtp:
        try:
            if ssl == '1':
                smtp.starttls()
        except Exception:
            return 10
        try:
            if auth == '1':
                smtp.login(user, password)
        except Exception:
            return 9
    return 0


def test_mail_accounts():
    """As the helpdesk's mail server (mailserver = 1): tests each mail account not tried since it changed
    (lasttried empty) and records the outcome. A server not on this machine is not contacted: that is a
    connection error. As the only scanning server it is the helpdesk's mail server."""
    if sql("SELECT COUNT(*) FROM tsysASServers") == [['1']]:
        sql("UPDATE tsysASServers SET mailserver = 1 WHERE IFNULL(mailserver, 0) = 0")
    if sql("SELECT mailserver FROM tsysASServers WHERE Servername = %s" % q(NAME)) != [['1']]:
        return
    local = ('127.0.0.1', 'localhost', '::1')
    for a in sql("SELECT accountid, noincoming, protocol, incomingmailserver, serverport, sslincoming, authenticationincoming, "
                 "usernameincoming, IFNULL(passwordincoming, ''), inboxfolders, archivefolder, trashfolder, nooutgoing, SMTPserver, "
                 "SMTPport, ssloutgoing, authenticationoutgoing, usernameoutgoing, IFNULL(passwordoutgoing, ''), "
                 "IFNULL(PasswordKeyHash, '') FROM htblemailaccounts WHERE lasttried IS NULL"):
        try:
            incoming = 0 if a[1] == '1' else 2 if a[3] not in local else test_incoming(
                a[2], a[3], a[4], a[5], a[6], a[7], stored_password(a[8], a[19]), [(3, a[9]), (4, a[10]), (5, a[11])])
            outgoing = 0 if a[12] == '1' else 8 if a[13] not in local else test_outgoing(
                a[13], a[14], a[15], a[16], a[17], stored_password(a[18], a[19]))
        except Exception as e:
            incoming = outgoing = 1
            log('mail account %s not tested: %s' % (a[0], e))
        sql("UPDATE htblemailaccounts SET errorincoming = %d, erroroutgoing = %d, lasttried = NOW() WHERE accountid = %s"
            % (incoming, outgoing, a[0]))
        log('mail account %s tested: incoming %d, outgoing %d' % (a[0], incoming, outgoing))


sql("INSERT INTO tsysASServers (Servername, Version, Listenport) VALUES ('%s', '1.0', %d) "
    "ON DUPLICATE KEY UPDATE Listenport = %d" % (NAME, PORT, PORT))
threading.Thread(target=listen, daemon=True).start()
log('scanning server stand-in up as %s:%d' % (NAME, PORT))
while True:
    take_requests()
    take_mail()
    test_mail_accounts()
    time.sleep(3)
