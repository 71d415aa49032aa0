#!/usr/bin/env python3
"""Stand-in for the scanning server (a server that scans and deploys to other machines, which is not
rebuilt here). It registers itself in tsysASServers, answers on its listen port so that the console
finds the service up, and takes the scan requests the console leaves in the database (ScanNow flags and
tsysscanqueue rows): it records each one in its log and clears it. Nothing is sent to any other address."""
import os, socket, subprocess, sys, threading, time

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


sql("INSERT INTO tsysASServers (Servername, Version, Listenport) VALUES ('%s', '1.0', %d) "
    "ON DUPLICATE KEY UPDATE Listenport = %d" % (NAME, PORT, PORT))
threading.Thread(target=listen, daemon=True).start()
log('scanning server stand-in up as %s:%d' % (NAME, PORT))
while True:
    take_requests()
    time.sleep(3)
