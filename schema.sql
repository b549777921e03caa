-- The database shared by the monitoring service (001_LorvoRio) and the management program
-- (002_LorlaNo): ruter.db in CommonApplicationData\Management and Monitoring.
-- Dates are text in the form yyyy-MM-dd HH:mm:ss. A check is (idTipaAkcije, idAkcije).

CREATE TABLE tipAkcije  (idTipaAkcije INTEGER PRIMARY KEY, nazivAkcije TEXT NOT NULL);
CREATE TABLE tip_alarma (idTipaAlarma INTEGER PRIMARY KEY, nazivAlarma TEXT NOT NULL);
CREATE TABLE tip_fajla  (idTipaFajla INTEGER PRIMARY KEY, NazivTipa TEXT NOT NULL);

-- idParnet is -1 for a top-level group. No AUTOINCREMENT: a migration renumbers groups from 1.
CREATE TABLE grupa_monitoring (idGrupe INTEGER PRIMARY KEY,
  idParnet INTEGER NOT NULL DEFAULT -1 REFERENCES grupa_monitoring(idGrupe) ON DELETE CASCADE,
  nazivGrupe TEXT, opisGrupe TEXT);
CREATE TABLE ruter (idRutera INTEGER PRIMARY KEY AUTOINCREMENT, ipAdresa TEXT, username TEXT, password TEXT,
  naziv_rutera TEXT, idGrupe INTEGER REFERENCES grupa_monitoring(idGrupe) ON DELETE CASCADE);

-- The check tables: no idGrupe column (the service's join takes it from grupa_monitoring_ruter).
CREATE TABLE ping (idAkcije INTEGER PRIMARY KEY AUTOINCREMENT, idTipaAkcije INTEGER NOT NULL DEFAULT 1,
  idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE, brojPaketa INTEGER, velicinaPaketa INTEGER,
  timeout INTEGER, uslov_responseTime INTEGER, periodProvere INTEGER, enabled INTEGER NOT NULL DEFAULT 1);
CREATE TABLE arp (idAkcije INTEGER PRIMARY KEY AUTOINCREMENT, idTipaAkcije INTEGER NOT NULL DEFAULT 2,
  idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE, periodProvere INTEGER,
  enabled INTEGER NOT NULL DEFAULT 1);
CREATE TABLE snmp (idAkcije INTEGER PRIMARY KEY AUTOINCREMENT, idTipaAkcije INTEGER NOT NULL DEFAULT 3,
  idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE, commString TEXT, ojd TEXT, tipRezultata TEXT,
  timeout INTEGER, brojPokusaja INTEGER, uslovZaProlaz TEXT, vrednostZaProlaz INTEGER, periodProvere INTEGER,
  enabled INTEGER NOT NULL DEFAULT 1, port INTEGER, poredjenje TEXT);
CREATE TABLE signal (idAkcije INTEGER PRIMARY KEY AUTOINCREMENT, idTipaAkcije INTEGER NOT NULL DEFAULT 4,
  idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE, timeout INTEGER, minimum INTEGER,
  periodProvere INTEGER, enabled INTEGER NOT NULL DEFAULT 1);

CREATE TABLE grupa_monitoring_ruter (idGrupe INTEGER NOT NULL REFERENCES grupa_monitoring(idGrupe) ON DELETE CASCADE,
  idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE, idTipaAkcije INTEGER NOT NULL,
  idAkcije INTEGER NOT NULL, PRIMARY KEY (idTipaAkcije, idAkcije));
CREATE TABLE last_info (idLastInfo INTEGER PRIMARY KEY AUTOINCREMENT, idGrupe INTEGER, idRutera INTEGER,
  idTipaAkcije INTEGER, idAkcije INTEGER, rezultatTesta INTEGER NOT NULL DEFAULT -2, timestamp TEXT, poruka TEXT,
  UNIQUE (idTipaAkcije, idAkcije));
CREATE TABLE stats (idRutera INTEGER, idTipaAkcije INTEGER, idAkcije INTEGER, total INTEGER NOT NULL DEFAULT 0,
  success_count INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (idTipaAkcije, idAkcije));
CREATE TABLE state_changed (idStateChanged INTEGER PRIMARY KEY AUTOINCREMENT, idGrupe INTEGER,
  idRutera INTEGER, idTipaAkcije INTEGER, idAkcije INTEGER, rezultatTesta INTEGER, timestamp TEXT, poruka TEXT);

CREATE TABLE alarm_akcija (idTipaAkcije INTEGER NOT NULL, idAkcije INTEGER NOT NULL,
  idTipaAlarma INTEGER NOT NULL REFERENCES tip_alarma(idTipaAlarma), idAlarma INTEGER NOT NULL,
  PRIMARY KEY (idTipaAkcije, idAkcije, idTipaAlarma, idAlarma));
CREATE TABLE email_alarm (idAlarma INTEGER PRIMARY KEY AUTOINCREMENT, smtpAddress TEXT, smtpPort TEXT, username TEXT,
  password TEXT, messageSubject TEXT, senderAddress TEXT, destinationAddress TEXT, successMessage TEXT, failureMessage TEXT);
CREATE TABLE sms_alarm (idAlarma INTEGER PRIMARY KEY AUTOINCREMENT, smsGatewayIpAddress TEXT, smsGatewayPort INTEGER,
  smsDestination TEXT, successMessage TEXT, failureMessage TEXT);
CREATE TABLE notify_alarm (idAlarma INTEGER PRIMARY KEY AUTOINCREMENT, successMessage TEXT, failureMessage TEXT);
CREATE TABLE event_alarm  (idAlarma INTEGER PRIMARY KEY AUTOINCREMENT, successMessage TEXT, failureMessage TEXT);
-- Pending notifications: filled by state_changed_za_alarm, executed and deleted by the program.
CREATE TABLE za_alarm (idTipaAkcije INTEGER NOT NULL, idAkcije INTEGER NOT NULL, idTipaAlarma INTEGER NOT NULL,
  idAlarma INTEGER NOT NULL, status INTEGER, PRIMARY KEY (idTipaAkcije, idAkcije, idTipaAlarma, idAlarma));

CREATE TABLE ruter_info (idRutera INTEGER PRIMARY KEY REFERENCES ruter(idRutera) ON DELETE CASCADE, model TEXT,
  firmwareVersion TEXT, kernelVersion TEXT, upTime TEXT, ipAddress TEXT, subnetMask TEXT, broadcast TEXT, macAddress TEXT,
  modemModel TEXT, modemSerialNumber TEXT, revision TEXT, "operator" TEXT, cellId TEXT, signalStrength TEXT,
  wanAddress TEXT, primaryDNS TEXT, secondaryDNS TEXT, activityTime TEXT, lastInfo TEXT, kernelRevision TEXT);
CREATE TABLE fajl (idFajla INTEGER PRIMARY KEY AUTOINCREMENT, idTipaFajla INTEGER REFERENCES tip_fajla(idTipaFajla),
  nazivFajla TEXT, verzija TEXT, sadrzaj_fajla BLOB);
CREATE TABLE ruter_fajl (idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE,
  idFajla INTEGER NOT NULL REFERENCES fajl(idFajla) ON DELETE CASCADE, PRIMARY KEY (idRutera, idFajla));
CREATE TABLE komanda (idKomande INTEGER PRIMARY KEY AUTOINCREMENT, nazivKomande TEXT, tekstKomande TEXT);
CREATE TABLE ruter_komanda (idRutera INTEGER NOT NULL REFERENCES ruter(idRutera) ON DELETE CASCADE,
  idKomande INTEGER NOT NULL REFERENCES komanda(idKomande) ON DELETE CASCADE,
  extraOptions TEXT, PRIMARY KEY (idRutera, idKomande));

-- A new check link gets its latest-result row and its counters.
CREATE TRIGGER gmr_create_last_info_stats AFTER INSERT ON grupa_monitoring_ruter BEGIN
  INSERT OR IGNORE INTO last_info (idGrupe, idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka)
  VALUES (NEW.idGrupe, NEW.idRutera, NEW.idTipaAkcije, NEW.idAkcije, -2, datetime('now','localtime'), 'Not checked yet');
  INSERT OR IGNORE INTO stats (idRutera, idTipaAkcije, idAkcije, total, success_count)
  VALUES (NEW.idRutera, NEW.idTipaAkcije, NEW.idAkcije, 0, 0);
END;
CREATE TRIGGER gmr_delete_last_info_stats AFTER DELETE ON grupa_monitoring_ruter BEGIN
  DELETE FROM last_info WHERE idTipaAkcije = OLD.idTipaAkcije AND idAkcije = OLD.idAkcije;
  DELETE FROM stats WHERE idTipaAkcije = OLD.idTipaAkcije AND idAkcije = OLD.idAkcije;
END;

-- A real state change (0 or 1, not the service's start/stop markers) queues each linked alarm.
CREATE TRIGGER state_changed_za_alarm AFTER INSERT ON state_changed WHEN NEW.rezultatTesta IN (0, 1) BEGIN
  INSERT OR REPLACE INTO za_alarm (idTipaAkcije, idAkcije, idTipaAlarma, idAlarma, status)
  SELECT idTipaAkcije, idAkcije, idTipaAlarma, idAlarma, NEW.rezultatTesta FROM alarm_akcija
  WHERE idTipaAkcije = NEW.idTipaAkcije AND idAkcije = NEW.idAkcije;
END;

-- A deleted check takes its link, result, counters and alarm links with it.
CREATE TRIGGER ping_ad AFTER DELETE ON ping BEGIN
  DELETE FROM grupa_monitoring_ruter WHERE idTipaAkcije = 1 AND idAkcije = OLD.idAkcije;
  DELETE FROM alarm_akcija WHERE idTipaAkcije = 1 AND idAkcije = OLD.idAkcije;
  DELETE FROM za_alarm WHERE idTipaAkcije = 1 AND idAkcije = OLD.idAkcije;
END;
CREATE TRIGGER arp_ad AFTER DELETE ON arp BEGIN
  DELETE FROM grupa_monitoring_ruter WHERE idTipaAkcije = 2 AND idAkcije = OLD.idAkcije;
  DELETE FROM alarm_akcija WHERE idTipaAkcije = 2 AND idAkcije = OLD.idAkcije;
  DELETE FROM za_alarm WHERE idTipaAkcije = 2 AND idAkcije = OLD.idAkcije;
END;
CREATE TRIGGER snmp_ad AFTER DELETE ON snmp BEGIN
  DELETE FROM grupa_monitoring_ruter WHERE idTipaAkcije = 3 AND idAkcije = OLD.idAkcije;
  DELETE FROM alarm_akcija WHERE idTipaAkcije = 3 AND idAkcije = OLD.idAkcije;
  DELETE FROM za_alarm WHERE idTipaAkcije = 3 AND idAkcije = OLD.idAkcije;
END;
CREATE TRIGGER signal_ad AFTER DELETE ON signal BEGIN
  DELETE FROM grupa_monitoring_ruter WHERE idTipaAkcije = 4 AND idAkcije = OLD.idAkcije;
  DELETE FROM alarm_akcija WHERE idTipaAkcije = 4 AND idAkcije = OLD.idAkcije;
  DELETE FROM za_alarm WHERE idTipaAkcije = 4 AND idAkcije = OLD.idAkcije;
END;

INSERT INTO tipAkcije VALUES (1, 'ICMP ping'), (2, 'ARP ping'), (3, 'SNMP'), (4, 'Signal level');
INSERT INTO tip_alarma VALUES (1, 'E-mail'), (2, 'Sms'), (3, 'Balloon notification'), (4, 'System Event Viewer');
INSERT INTO tip_fajla VALUES (1, 'Firmware'), (2, 'Configuration');
INSERT INTO grupa_monitoring VALUES (1, -1, 'Default group', '');
