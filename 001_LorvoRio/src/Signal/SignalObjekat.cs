/*
 * Maps one signal check row to an object and back, the same way the ARP check does but with extra
 * timeout and minimum columns. The action type is 4, set by the constructor and never read from a
 * row. The insert column list and the quoted values must keep the same seven fields in the same
 * order.
 */
using System;
using LorvoRio.DBBR;
using System.Data;
using LorvoRio.DO;

namespace LorvoRio.Signal
{
    class SignalObjekat:OpstiObjekat
    {

        public string vratiNazivTabele()
        {
            return "signal";
        }

        public string vratiUslovZaPretragu()
        {
            return "enabled=1 and idAkcije=";
        }

        public int vratiID()
        {
            return this.IdAkcije;
        }

        public string[] vratiNaziveKolona()
        {
            string[] vrati = new string[8];
            vrati[0] = "idAkcije";
            vrati[1] = "idTipaAkcije";
            vrati[2] = "idRutera";
            vrati[3] = "timeout";
            vrati[4] = "minimum";
            vrati[5] = "periodProvere";
            vrati[6] = "enabled";
            vrati[7] = "idGrupe";

            return vrati;
        }

        public string vratiUslovZaUpis()
        {
            return "idTipaAkcije,idRutera,timeout,minimum,periodProvere,enabled,idGrupe";
        }

        /// <summary>
        /// The minimum column fills MinimumStrength, and idTipaAkcije is not read, so it stays 4. A
        /// DBNull column becomes an empty string and makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public OpstiObjekat popuniObjekat(System.Data.DataRow redic)
        {
            SignalObjekat zaVracanje = new SignalObjekat();
            zaVracanje.IdAkcije = Convert.ToInt32(redic["idAkcije"].ToString());
            zaVracanje.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            zaVracanje.MinimumStrength = Convert.ToInt32(redic["minimum"].ToString());
            zaVracanje.PeriodProvere = Convert.ToInt32(redic["periodProvere"].ToString());
            zaVracanje.Enabled = Convert.ToInt32(redic["enabled"].ToString());
            zaVracanje.Timeout = Convert.ToInt32(redic["timeout"].ToString());
            zaVracanje.IdGrupe = Convert.ToInt32(redic["idGrupe"].ToString());
            return zaVracanje;
        }

        /// <summary>
        /// Leaves out idAkcije and follows vratiUslovZaUpis. Router 7, timeout 5000, minimum 20,
        /// period 60000, enabled 1 and group 3 give '4','7','5000','20','60000','1','3'.
        /// </summary>
        public string vratiVrednostiZaUpis()
        {
            return "'" + this.IdTipaAkcije + "','" + this.IdRutera + "','" + this.Timeout + "','" + this.MinimumStrength + "'" + ",'" + this.PeriodProvere + "'" + ",'" + this.Enabled + "'" + ",'" + this.IdGrupe + "'";
        }

        public int IdAkcije
        {
            get;
            set;
        }

        public int IdRutera
        {
            get;
            set;
        }

        public int PeriodProvere
        {
            get;
            set;
        }

        public int Enabled
        {
            get;
            set;
        }

        public int Timeout
        {
            get;
            set;
        }

        public int MinimumStrength
        {
            get;
            set;
        }

        public int IdTipaAkcije
        {
            get;
            set;
        }

        public int IdGrupe
        {
            get;
            set;
        }

        public SignalObjekat()
            : base()
        {
            this.IdTipaAkcije = 4;
        }
    }
}
