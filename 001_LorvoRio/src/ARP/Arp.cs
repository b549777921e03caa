/*
 * Maps one ARP check row to an object and back. Fixed strings give the table name, column list and
 * enabled-row filter, and the class also does row-to-object conversion and builds quoted insert
 * values. The action type is always 2, set on construction rather than read from a row.
 * vratiUslovZaUpis and vratiVrednostiZaUpis must list the same five columns in the same order.
 */
using System;
using System.Data;
using LorvoRio.DBBR;
using LorvoRio.DO;


namespace LorvoRio.ARP
{
    class Arp:OpstiObjekat
    {
        private int idGrupe;
        private int idAkcije;
        private int idRutera;
        private int periodProvere;
        private int enabled;
        public int IdGrupe
        {
            get { return idGrupe; }
            set { idGrupe = value; }
        }

        public int IdAkcije
        {
            get { return idAkcije; }
            set { idAkcije = value; }
        }

        public int IdTipaAkcije
        {
            get { return idTipaAkcije; }
        }

        public int IdRutera
        {
            get { return idRutera; }
            set { idRutera = value; }
        }

        public int PeriodProvere
        {
            get { return periodProvere; }
            set { periodProvere = value; }
        }

        public int Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Starts at 2 and the constructor sets 2 again; IdTipaAkcije only reads it, so no row or
        /// setter changes it.
        /// </summary>
        public int idTipaAkcije = 2;
        public Arp()
        {
            this.idTipaAkcije = 2;
        }

        public string vratiNazivTabele()
        {
            return "arp";
        }

        public int vratiID()
        {
            return IdAkcije;
        }

        public string vratiUslovZaPretragu()
        {
            return "enabled=1 and idAkcije=";
        }

        public string[] vratiNaziveKolona()
        {
            string[] vrati = new string[6];
            vrati[0] = "idAkcije";
            vrati[1] = "idTipaAkcije";
            vrati[2] = "idRutera";
            vrati[3] = "periodProvere";
            vrati[4] = "enabled";
            vrati[5] = "idGrupe";
            return vrati;
        }

        public string vratiUslovZaUpis()
        {
            return "idTipaAkcije,idRutera,periodProvere,enabled,idGrupe";
        }

        /// <summary>
        /// Builds a new Arp instead of filling this one. Each column goes through ToString and
        /// Convert.ToInt32, so a DBNull column becomes an empty string and throws FormatException;
        /// idTipaAkcije is not read and stays 2.
        /// </summary>
        public OpstiObjekat popuniObjekat(DataRow redic)
        {
            Arp zaVracanje = new Arp();
            zaVracanje.IdAkcije = Convert.ToInt32(redic["idAkcije"].ToString());
            zaVracanje.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            zaVracanje.PeriodProvere = Convert.ToInt32(redic["periodProvere"].ToString());
            zaVracanje.Enabled = Convert.ToInt32(redic["enabled"].ToString());
            zaVracanje.idGrupe = Convert.ToInt32(redic["idGrupe"].ToString());

            return zaVracanje;
        }


        /// <summary>
        /// Each value is quoted and comma-joined in the order of vratiUslovZaUpis, with idAkcije
        /// left out; router 5, period 60000, enabled 1 and group 3 give '2','5','60000','1','3'.
        /// </summary>
        public string vratiVrednostiZaUpis()
        {
            return "'" + this.IdTipaAkcije + "','" + this.IdRutera + "','" + this.PeriodProvere + "','" + this.Enabled + "'" + ",'" + this.idGrupe + "'";
        }
    }
}
