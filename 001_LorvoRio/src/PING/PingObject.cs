/*
 * Maps a ping check to the ping table for DatabaseBroker's generic methods, giving the table name,
 * the search condition, the column list and the insert column and value lists. An instance acts as
 * a prototype, since popuniObjekat returns a new PingObject filled from a DataRow whose columns
 * follow vratiNaziveKolona. The action type id is fixed at 1.
 */
using System;
using System.Data;
using LorvoRio.DBBR;

namespace LorvoRio.PING
{
    class PingObject:OpstiObjekat
    {
        private int idAkcije; //ispocetka uvek je nevalidan id, on se dobija iz baze
        /// <summary>
        /// Has no setter and is not read from the row in popuniObjekat, so every instance reports
        /// type 1.
        /// </summary>
        private int idTipaAkcije = 1;
        private int idRutera;
        private int brojPaketa;
        private int velicinaPaketa;
        private int timeout;
        private int uslov_responseTime;
        private int periodProvere;
        private int enabled;
        private int idGrupe;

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

        public int BrojPaketa
        {
            get { return brojPaketa; }
            set { brojPaketa = value; }
        }

        public int VelicinaPaketa
        {
            get { return velicinaPaketa; }
            set { velicinaPaketa = value; }
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public int Uslov_responseTime
        {
            get { return uslov_responseTime; }
            set { uslov_responseTime = value; }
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

        public string vratiNazivTabele()
        {
            return "ping";
        }

        /// <summary>
        /// Ends in idAkcije= because nadjiPoID appends vratiID() directly; rows with enabled other
        /// than 1 are never found this way.
        /// </summary>
        public string vratiUslovZaPretragu()
        {
            return "enabled=1 and idAkcije=";
        }

        public int vratiID()
        {
            return IdAkcije;
        }

        /// <summary>
        /// DatabaseBroker reads reader columns by these names and fills the DataRow by position in
        /// this order; in dajSveAkcijeOdredjenogTipa idGrupe comes from the group link table.
        /// </summary>
        public string[] vratiNaziveKolona()
        {
            return new[]
            {
                "idAkcije", "idTipaAkcije", "idRutera", "brojPaketa", "velicinaPaketa", "timeout", "uslov_responseTime",
                "periodProvere", "enabled", "idGrupe"
            };
        }

        public string vratiUslovZaUpis()
        {
            string[] kolone = vratiNaziveKolona();
            // Start index 1 and count Length - 2 drop the first and last names, giving the 8
            // columns idTipaAkcije through enabled; idAkcije and idGrupe stay out of inserts only
            // while they remain first and last.
            return string.Join(",", kolone, 1, kolone.Length - 2);
        }

        public OpstiObjekat popuniObjekat(DataRow redic)
        {
            PingObject pingova = new PingObject();
            // A DBNull value becomes an empty string, which Convert.ToInt32 rejects; the exception
            // reaches the calling DatabaseBroker method's catch.
            pingova.IdAkcije = Convert.ToInt32(redic["idAkcije"].ToString());
            pingova.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            pingova.BrojPaketa = Convert.ToInt32(redic["brojPaketa"].ToString());
            pingova.VelicinaPaketa = Convert.ToInt32(redic["velicinaPaketa"].ToString());
            pingova.Timeout = Convert.ToInt32(redic["timeout"].ToString());
            pingova.Uslov_responseTime = Convert.ToInt32(redic["uslov_responseTime"].ToString());
            pingova.PeriodProvere = Convert.ToInt32(redic["periodProvere"].ToString());
            pingova.Enabled = Convert.ToInt32(redic["enabled"].ToString());
            pingova.IdGrupe = Convert.ToInt32(redic["idGrupe"].ToString());
            return pingova;
        }

        public string vratiVrednostiZaUpis()
        {
            // Values follow the order of vratiUslovZaUpis, eight in all and each quoted; with
            // IdRutera 3 and BrojPaketa 4 the text starts '1','3','4'.
            return
                "'" + IdTipaAkcije +
                "','" + IdRutera +
                "','" + BrojPaketa +
                "','" + VelicinaPaketa +
                "','" + Timeout +
                "','" + Uslov_responseTime +
                "','" + PeriodProvere +
                "','" + Enabled +
                "'";
        }

    }
}
