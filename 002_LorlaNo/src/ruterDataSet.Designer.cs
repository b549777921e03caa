namespace LorlaNo {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ruterDataSet : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["alarm_akcija"] != null)) {
                    base.Tables.Add(new alarm_akcijaDataTable(ds.Tables["alarm_akcija"]));
                }
                if ((ds.Tables["arp"] != null)) {
                    base.Tables.Add(new arpDataTable(ds.Tables["arp"]));
                }
                if ((ds.Tables["email_alarm"] != null)) {
                    base.Tables.Add(new email_alarmDataTable(ds.Tables["email_alarm"]));
                }
                if ((ds.Tables["event_alarm"] != null)) {
                    base.Tables.Add(new event_alarmDataTable(ds.Tables["event_alarm"]));
                }
                if ((ds.Tables["fajl"] != null)) {
                    base.Tables.Add(new fajlDataTable(ds.Tables["fajl"]));
                }
                if ((ds.Tables["grupa"] != null)) {
                    base.Tables.Add(new grupaDataTable(ds.Tables["grupa"]));
                }
                if ((ds.Tables["grupa_fajl"] != null)) {
                    base.Tables.Add(new grupa_fajlDataTable(ds.Tables["grupa_fajl"]));
                }
                if ((ds.Tables["grupa_komanda"] != null)) {
                    base.Tables.Add(new grupa_komandaDataTable(ds.Tables["grupa_komanda"]));
                }
                if ((ds.Tables["grupa_monitoring"] != null)) {
                    base.Tables.Add(new grupa_monitoringDataTable(ds.Tables["grupa_monitoring"]));
                }
                if ((ds.Tables["grupa_monitoring_ruter"] != null)) {
                    base.Tables.Add(new grupa_monitoring_ruterDataTable(ds.Tables["grupa_monitoring_ruter"]));
                }
                if ((ds.Tables["komanda"] != null)) {
                    base.Tables.Add(new komandaDataTable(ds.Tables["komanda"]));
                }
                if ((ds.Tables["korisnik"] != null)) {
                    base.Tables.Add(new korisnikDataTable(ds.Tables["korisnik"]));
                }
                if ((ds.Tables["last_info"] != null)) {
                    base.Tables.Add(new last_infoDataTable(ds.Tables["last_info"]));
                }
                if ((ds.Tables["log"] != null)) {
                    base.Tables.Add(new logDataTable(ds.Tables["log"]));
                }
                if ((ds.Tables["notify_alarm"] != null)) {
                    base.Tables.Add(new notify_alarmDataTable(ds.Tables["notify_alarm"]));
                }
                if ((ds.Tables["ping"] != null)) {
                    base.Tables.Add(new pingDataTable(ds.Tables["ping"]));
                }
                if ((ds.Tables["ruter"] != null)) {
                    base.Tables.Add(new ruterDataTable(ds.Tables["ruter"]));
                }
                if ((ds.Tables["ruter_fajl"] != null)) {
                    base.Tables.Add(new ruter_fajlDataTable(ds.Tables["ruter_fajl"]));
                }
                if ((ds.Tables["ruter_info"] != null)) {
                    base.Tables.Add(new ruter_infoDataTable(ds.Tables["ruter_info"]));
                }
                if ((ds.Tables["ruter_komanda"] != null)) {
                    base.Tables.Add(new ruter_komandaDataTable(ds.Tables["ruter_komanda"]));
                }
                if ((ds.Tables["sms_alarm"] != null)) {
                    base.Tables.Add(new sms_alarmDataTable(ds.Tables["sms_alarm"]));
                }
                if ((ds.Tables["snmp"] != null)) {
                    base.Tables.Add(new snmpDataTable(ds.Tables["snmp"]));
                }
                if ((ds.Tables["state_changed"] != null)) {
                    base.Tables.Add(new state_changedDataTable(ds.Tables["state_changed"]));
                }
                if ((ds.Tables["stats"] != null)) {
                    base.Tables.Add(new statsDataTable(ds.Tables["stats"]));
                }
                if ((ds.Tables["tip_eventa"] != null)) {
                    base.Tables.Add(new tip_eventaDataTable(ds.Tables["tip_eventa"]));
                }
                if ((ds.Tables["tip_fajla"] != null)) {
                    base.Tables.Add(new tip_fajlaDataTable(ds.Tables["tip_fajla"]));
                }
                if ((ds.Tables["tip_korisnika"] != null)) {
                    base.Tables.Add(new tip_korisnikaDataTable(ds.Tables["tip_korisnika"]));
                }
                if ((ds.Tables["tipAkcije"] != null)) {
                    base.Tables.Add(new tipAkcijeDataTable(ds.Tables["tipAkcije"]));
                }
                if ((ds.Tables["stanje_unita"] != null)) {
                    base.Tables.Add(new stanje_unitaDataTable(ds.Tables["stanje_unita"]));
                }
                if ((ds.Tables["za_alarm"] != null)) {
                    base.Tables.Add(new za_alarmDataTable(ds.Tables["za_alarm"]));
                }
                if ((ds.Tables["tip_alarma"] != null)) {
                    base.Tables.Add(new tip_alarmaDataTable(ds.Tables["tip_alarma"]));
                }
                if ((ds.Tables["tabelaZaIzvestaje"] != null)) {
                    base.Tables.Add(new tabelaZaIzvestajeDataTable(ds.Tables["tabelaZaIzvestaje"]));
                }
                if ((ds.Tables["signal"] != null)) {
                    base.Tables.Add(new signalDataTable(ds.Tables["signal"]));
                }
                if ((ds.Tables["upload_firmware_report"] != null)) {
                    base.Tables.Add(new upload_firmware_reportDataTable(ds.Tables["upload_firmware_report"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars(bool initTable) {
            this.tablealarm_akcija = ((alarm_akcijaDataTable)(base.Tables["alarm_akcija"]));
            if ((initTable == true)) {
                if ((this.tablealarm_akcija != null)) {
                    this.tablealarm_akcija.InitVars();
                }
            }
            this.tablearp = ((arpDataTable)(base.Tables["arp"]));
            if ((initTable == true)) {
                if ((this.tablearp != null)) {
                    this.tablearp.InitVars();
                }
            }
            this.tableemail_alarm = ((email_alarmDataTable)(base.Tables["email_alarm"]));
            if ((initTable == true)) {
                if ((this.tableemail_alarm != null)) {
                    this.tableemail_alarm.InitVars();
                }
            }
            this.tableevent_alarm = ((event_alarmDataTable)(base.Tables["event_alarm"]));
            if ((initTable == true)) {
                if ((this.tableevent_alarm != null)) {
                    this.tableevent_alarm.InitVars();
                }
            }
            this.tablefajl = ((fajlDataTable)(base.Tables["fajl"]));
            if ((initTable == true)) {
                if ((this.tablefajl != null)) {
                    this.tablefajl.InitVars();
                }
            }
            this.tablegrupa = ((grupaDataTable)(base.Tables["grupa"]));
            if ((initTable == true)) {
                if ((this.tablegrupa != null)) {
                    this.tablegrupa.InitVars();
                }
            }
            this.tablegrupa_fajl = ((grupa_fajlDataTable)(base.Tables["grupa_fajl"]));
            if ((initTable == true)) {
                if ((this.tablegrupa_fajl != null)) {
                    this.tablegrupa_fajl.InitVars();
                }
            }
            this.tablegrupa_komanda = ((grupa_komandaDataTable)(base.Tables["grupa_komanda"]));
            if ((initTable == true)) {
                if ((this.tablegrupa_komanda != null)) {
                    this.tablegrupa_komanda.InitVars();
                }
            }
            this.tablegrupa_monitoring = ((grupa_monitoringDataTable)(base.Tables["grupa_monitoring"]));
            if ((initTable == true)) {
                if ((this.tablegrupa_monitoring != null)) {
                    this.tablegrupa_monitoring.InitVars();
                }
            }
            this.tablegrupa_monitoring_ruter = ((grupa_monitoring_ruterDataTable)(base.Tables["grupa_monitoring_ruter"]));
            if ((initTable == true)) {
                if ((this.tablegrupa_monitoring_ruter != null)) {
                    this.tablegrupa_monitoring_ruter.InitVars();
                }
            }
            this.tablekomanda = ((komandaDataTable)(base.Tables["komanda"]));
            if ((initTable == true)) {
                if ((this.tablekomanda != null)) {
                    this.tablekomanda.InitVars();
                }
            }
            this.tablekorisnik = ((korisnikDataTable)(base.Tables["korisnik"]));
            if ((initTable == true)) {
                if ((this.tablekorisnik != null)) {
                    this.tablekorisnik.InitVars();
                }
            }
            this.tablelast_info = ((last_infoDataTable)(base.Tables["last_info"]));
            if ((initTable == true)) {
                if ((this.tablelast_info != null)) {
                    this.tablelast_info.InitVars();
                }
            }
            this.tablelog = ((logDataTable)(base.Tables["log"]));
            if ((initTable == true)) {
                if ((this.tablelog != null)) {
                    this.tablelog.InitVars();
                }
            }
            this.tablenotify_alarm = ((notify_alarmDataTable)(base.Tables["notify_alarm"]));
            if ((initTable == true)) {
                if ((this.tablenotify_alarm != null)) {
                    this.tablenotify_alarm.InitVars();
                }
            }
            this.tableping = ((pingDataTable)(base.Tables["ping"]));
            if ((initTable == true)) {
                if ((this.tableping != null)) {
                    this.tableping.InitVars();
                }
            }
            this.tableruter = ((ruterDataTable)(base.Tables["ruter"]));
            if ((initTable == true)) {
                if ((this.tableruter != null)) {
                    this.tableruter.InitVars();
                }
            }
            this.tableruter_fajl = ((ruter_fajlDataTable)(base.Tables["ruter_fajl"]));
            if ((initTable == true)) {
                if ((this.tableruter_fajl != null)) {
                    this.tableruter_fajl.InitVars();
                }
            }
            this.tableruter_info = ((ruter_infoDataTable)(base.Tables["ruter_info"]));
            if ((initTable == true)) {
                if ((this.tableruter_info != null)) {
                    this.tableruter_info.InitVars();
                }
            }
            this.tableruter_komanda = ((ruter_komandaDataTable)(base.Tables["ruter_komanda"]));
            if ((initTable == true)) {
                if ((this.tableruter_komanda != null)) {
                    this.tableruter_komanda.InitVars();
                }
            }
            this.tablesms_alarm = ((sms_alarmDataTable)(base.Tables["sms_alarm"]));
            if ((initTable == true)) {
                if ((this.tablesms_alarm != null)) {
                    this.tablesms_alarm.InitVars();
                }
            }
            this.tablesnmp = ((snmpDataTable)(base.Tables["snmp"]));
            if ((initTable == true)) {
                if ((this.tablesnmp != null)) {
                    this.tablesnmp.InitVars();
                }
            }
            this.tablestate_changed = ((state_changedDataTable)(base.Tables["state_changed"]));
            if ((initTable == true)) {
                if ((this.tablestate_changed != null)) {
                    this.tablestate_changed.InitVars();
                }
            }
            this.tablestats = ((statsDataTable)(base.Tables["stats"]));
            if ((initTable == true)) {
                if ((this.tablestats != null)) {
                    this.tablestats.InitVars();
                }
            }
            this.tabletip_eventa = ((tip_eventaDataTable)(base.Tables["tip_eventa"]));
            if ((initTable == true)) {
                if ((this.tabletip_eventa != null)) {
                    this.tabletip_eventa.InitVars();
                }
            }
            this.tabletip_fajla = ((tip_fajlaDataTable)(base.Tables["tip_fajla"]));
            if ((initTable == true)) {
                if ((this.tabletip_fajla != null)) {
                    this.tabletip_fajla.InitVars();
                }
            }
            this.tabletip_korisnika = ((tip_korisnikaDataTable)(base.Tables["tip_korisnika"]));
            if ((initTable == true)) {
                if ((this.tabletip_korisnika != null)) {
                    this.tabletip_korisnika.InitVars();
                }
            }
            this.tabletipAkcije = ((tipAkcijeDataTable)(base.Tables["tipAkcije"]));
            if ((initTable == true)) {
                if ((this.tabletipAkcije != null)) {
                    this.tabletipAkcije.InitVars();
                }
            }
            this.tablestanje_unita = ((stanje_unitaDataTable)(base.Tables["stanje_unita"]));
            if ((initTable == true)) {
                if ((this.tablestanje_unita != null)) {
                    this.tablestanje_unita.InitVars();
                }
            }
            this.tableza_alarm = ((za_alarmDataTable)(base.Tables["za_alarm"]));
            if ((initTable == true)) {
                if ((this.tableza_alarm != null)) {
                    this.tableza_alarm.InitVars();
                }
            }
            this.tabletip_alarma = ((tip_alarmaDataTable)(base.Tables["tip_alarma"]));
            if ((initTable == true)) {
                if ((this.tabletip_alarma != null)) {
                    this.tabletip_alarma.InitVars();
                }
            }
            this.tabletabelaZaIzvestaje = ((tabelaZaIzvestajeDataTable)(base.Tables["tabelaZaIzvestaje"]));
            if ((initTable == true)) {
                if ((this.tabletabelaZaIzvestaje != null)) {
                    this.tabletabelaZaIzvestaje.InitVars();
                }
            }
            this.tablesignal = ((signalDataTable)(base.Tables["signal"]));
            if ((initTable == true)) {
                if ((this.tablesignal != null)) {
                    this.tablesignal.InitVars();
                }
            }
            this.tableupload_firmware_report = ((upload_firmware_reportDataTable)(base.Tables["upload_firmware_report"]));
            if ((initTable == true)) {
                if ((this.tableupload_firmware_report != null)) {
                    this.tableupload_firmware_report.InitVars();
                }
            }
            this.relationFK_grupa_fajl_1 = base.Relations["FK_grupa_fajl_1"];
            this.relationFK_grupa_komanda_0 = base.Relations["FK_grupa_komanda_0"];
            this.relationFK_grupa_komanda_1 = base.Relations["FK_grupa_komanda_1"];
            this.relationFK_korisnik_0 = base.Relations["FK_korisnik_0"];
            this.relationFK_log_0 = base.Relations["FK_log_0"];
            this.relationFK_log_1 = base.Relations["FK_log_1"];
            this.relationFK_ruter_fajl_1 = base.Relations["FK_ruter_fajl_1"];
            this.relationFK_ruter_info_0 = base.Relations["FK_ruter_info_0"];
            this.relationFK_ruter_komanda_0 = base.Relations["FK_ruter_komanda_0"];
            this.relationFK_ruter_komanda_1 = base.Relations["FK_ruter_komanda_1"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            this.DataSetName = "ruterDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/ruterDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tablealarm_akcija = new alarm_akcijaDataTable();
            base.Tables.Add(this.tablealarm_akcija);
            this.tablearp = new arpDataTable();
            base.Tables.Add(this.tablearp);
            this.tableemail_alarm = new email_alarmDataTable();
            base.Tables.Add(this.tableemail_alarm);
            this.tableevent_alarm = new event_alarmDataTable();
            base.Tables.Add(this.tableevent_alarm);
            this.tablefajl = new fajlDataTable();
            base.Tables.Add(this.tablefajl);
            this.tablegrupa = new grupaDataTable();
            base.Tables.Add(this.tablegrupa);
            this.tablegrupa_fajl = new grupa_fajlDataTable();
            base.Tables.Add(this.tablegrupa_fajl);
            this.tablegrupa_komanda = new grupa_komandaDataTable();
            base.Tables.Add(this.tablegrupa_komanda);
            this.tablegrupa_monitoring = new grupa_monitoringDataTable();
            base.Tables.Add(this.tablegrupa_monitoring);
            this.tablegrupa_monitoring_ruter = new grupa_monitoring_ruterDataTable();
            base.Tables.Add(this.tablegrupa_monitoring_ruter);
            this.tablekomanda = new komandaDataTable();
            base.Tables.Add(this.tablekomanda);
            this.tablekorisnik = new korisnikDataTable();
            base.Tables.Add(this.tablekorisnik);
            this.tablelast_info = new last_infoDataTable();
            base.Tables.Add(this.tablelast_info);
            this.tablelog = new logDataTable();
            base.Tables.Add(this.tablelog);
            this.tablenotify_alarm = new notify_alarmDataTable();
            base.Tables.Add(this.tablenotify_alarm);
            this.tableping = new pingDataTable();
            base.Tables.Add(this.tableping);
            this.tableruter = new ruterDataTable();
            base.Tables.Add(this.tableruter);
            this.tableruter_fajl = new ruter_fajlDataTable();
            base.Tables.Add(this.tableruter_fajl);
            this.tableruter_info = new ruter_infoDataTable();
            base.Tables.Add(this.tableruter_info);
            this.tableruter_komanda = new ruter_komandaDataTable();
            base.Tables.Add(this.tableruter_komanda);
            this.tablesms_alarm = new sms_alarmDataTable();
            base.Tables.Add(this.tablesms_alarm);
            this.tablesnmp = new snmpDataTable();
            base.Tables.Add(this.tablesnmp);
            this.tablestate_changed = new state_changedDataTable();
            base.Tables.Add(this.tablestate_changed);
            this.tablestats = new statsDataTable();
            base.Tables.Add(this.tablestats);
            this.tabletip_eventa = new tip_eventaDataTable();
            base.Tables.Add(this.tabletip_eventa);
            this.tabletip_fajla = new tip_fajlaDataTable();
            base.Tables.Add(this.tabletip_fajla);
            this.tabletip_korisnika = new tip_korisnikaDataTable();
            base.Tables.Add(this.tabletip_korisnika);
            this.tabletipAkcije = new tipAkcijeDataTable();
            base.Tables.Add(this.tabletipAkcije);
            this.tablestanje_unita = new stanje_unitaDataTable();
            base.Tables.Add(this.tablestanje_unita);
            this.tableza_alarm = new za_alarmDataTable();
            base.Tables.Add(this.tableza_alarm);
            this.tabletip_alarma = new tip_alarmaDataTable();
            base.Tables.Add(this.tabletip_alarma);
            this.tabletabelaZaIzvestaje = new tabelaZaIzvestajeDataTable();
            base.Tables.Add(this.tabletabelaZaIzvestaje);
            this.tablesignal = new signalDataTable();
            base.Tables.Add(this.tablesignal);
            this.tableupload_firmware_report = new upload_firmware_reportDataTable();
            base.Tables.Add(this.tableupload_firmware_report);
            this.relationFK_grupa_fajl_1 = new global::System.Data.DataRelation("FK_grupa_fajl_1", new global::System.Data.DataColumn[] {
                        this.tablegrupa.idGrupeColumn}, new global::System.Data.DataColumn[] {
                        this.tablegrupa_fajl.idGrupeColumn}, false);
            base.Relations.Add(this.relationFK_grupa_fajl_1);
            this.relationFK_grupa_komanda_0 = new global::System.Data.DataRelation("FK_grupa_komanda_0", new global::System.Data.DataColumn[] {
                        this.tablekomanda.idKomandeColumn}, new global::System.Data.DataColumn[] {
                        this.tablegrupa_komanda.idKomandeColumn}, false);
            base.Relations.Add(this.relationFK_grupa_komanda_0);
            this.relationFK_grupa_komanda_1 = new global::System.Data.DataRelation("FK_grupa_komanda_1", new global::System.Data.DataColumn[] {
                        this.tablegrupa.idGrupeColumn}, new global::System.Data.DataColumn[] {
                        this.tablegrupa_komanda.idGrupeColumn}, false);
            base.Relations.Add(this.relationFK_grupa_komanda_1);
            this.relationFK_korisnik_0 = new global::System.Data.DataRelation("FK_korisnik_0", new global::System.Data.DataColumn[] {
                        this.tabletip_korisnika.idTipaColumn}, new global::System.Data.DataColumn[] {
                        this.tablekorisnik.idTipaKorisnikaColumn}, false);
            base.Relations.Add(this.relationFK_korisnik_0);
            this.relationFK_log_0 = new global::System.Data.DataRelation("FK_log_0", new global::System.Data.DataColumn[] {
                        this.tablegrupa.idGrupeColumn}, new global::System.Data.DataColumn[] {
                        this.tablelog.idGrupeColumn}, false);
            base.Relations.Add(this.relationFK_log_0);
            this.relationFK_log_1 = new global::System.Data.DataRelation("FK_log_1", new global::System.Data.DataColumn[] {
                        this.tableruter.idRuteraColumn}, new global::System.Data.DataColumn[] {
                        this.tablelog.idRuteraColumn}, false);
            base.Relations.Add(this.relationFK_log_1);
            this.relationFK_ruter_fajl_1 = new global::System.Data.DataRelation("FK_ruter_fajl_1", new global::System.Data.DataColumn[] {
                        this.tableruter.idRuteraColumn}, new global::System.Data.DataColumn[] {
                        this.tableruter_fajl.idRuteraColumn}, false);
            base.Relations.Add(this.relationFK_ruter_fajl_1);
            this.relationFK_ruter_info_0 = new global::System.Data.DataRelation("FK_ruter_info_0", new global::System.Data.DataColumn[] {
                        this.tableruter.idRuteraColumn}, new global::System.Data.DataColumn[] {
                        this.tableruter_info.idRuteraColumn}, false);
            base.Relations.Add(this.relationFK_ruter_info_0);
            this.relationFK_ruter_komanda_0 = new global::System.Data.DataRelation("FK_ruter_komanda_0", new global::System.Data.DataColumn[] {
                        this.tablekomanda.idKomandeColumn}, new global::System.Data.DataColumn[] {
                        this.tableruter_komanda.idKomandeColumn}, false);
            base.Relations.Add(this.relationFK_ruter_komanda_0);
            this.relationFK_ruter_komanda_1 = new global::System.Data.DataRelation("FK_ruter_komanda_1", new global::System.Data.DataColumn[] {
                        this.tableruter.idRuteraColumn}, new global::System.Data.DataColumn[] {
                        this.tableruter_komanda.idRuteraColumn}, false);
            base.Relations.Add(this.relationFK_ruter_komanda_1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializealarm_akcija() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializearp() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeemail_alarm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeevent_alarm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializefajl() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializegrupa() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializegrupa_fajl() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializegrupa_komanda() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializegrupa_monitoring() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializegrupa_monitoring_ruter() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializekomanda() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializekorisnik() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializelast_info() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializelog() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializenotify_alarm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeping() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeruter() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeruter_fajl() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeruter_info() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeruter_komanda() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializesms_alarm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializesnmp() {
            return false;
        }
    }
}
