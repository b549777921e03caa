/*
 * Describes one SNMP check of a router and maps it to the snmp table through the OpstiObjekat
 * members. The check covers the community string, OID, result type, timeout, retries, pass
 * condition, period and port. popuniObjekat builds an instance from a DataRow, and the search
 * condition limits lookups to enabled rows. The insert column list and value list both leave out
 * idAkcije and idGrupe. idTipaAkcije is fixed at 3 and has no setter.
 */
using System;
using System.Linq;
using LorvoRio.DBBR;
using System.Data;

namespace LorvoRio.SNMP
{
    class Snmp : OpstiObjekat
    {

        public Snmp()
        {
        }
        private int idGrupe;
        private int idAkcije;
        /// <summary>
        /// Has only a getter, so every instance reports type 3, including those built by
        /// popuniObjekat, whatever the row holds.
        /// </summary>
        private int idTipaAkcije = 3;
        private int idRutera;
        private string communityString;
        private string oid;
        private string tipRezultata;
        private int timeout;
        private int brojPokusaja;
        private string uslovZaProlaz;
        /// <summary>
        /// A long so that the pass value can exceed int range; popuniObjekat reads it with
        /// Convert.ToInt64.
        /// </summary>
        private long vrednostZaProlaz;
        private int periodProvere;
        /// <summary>
        /// Stored as an int; the search condition matches only rows where it equals 1.
        /// </summary>
        private int enabled;
        private int port;
        private string poredjenje;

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
        public string CommunityString
        {
            get { return communityString; }
            set { communityString = value; }
        }
        public string Oid
        {
            get { return oid; }
            set { oid = value; }
        }
        public string TipRezultata
        {
            get { return tipRezultata; }
            set { tipRezultata = value; }
        }
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        public int BrojPokusaja
        {
            get { return brojPokusaja; }
            set { brojPokusaja = value; }
        }
        public string UslovZaProlaz
        {
            get { return uslovZaProlaz; }
            set { uslovZaProlaz = value; }
        }
        public long VrednostZaProlaz
        {
            get { return vrednostZaProlaz; }
            set { vrednostZaProlaz = value; }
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
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        public string Poredjenje
        {
            get { return poredjenje; }
            set { poredjenje = value; }
        }

        private static string escape(string vrednost)
        {
            return vrednost == null ? null : vrednost.Replace("'", "''");
        }

        #region OpstiObjekat Members

        public string vratiNazivTabele()
        {
            return "snmp";
        }

        public string vratiUslovZaPretragu()
        {
            // The enabled=1 prefix means a lookup by idAkcije finds nothing for a disabled check.
            // The condition ends in "=" so the id can follow it.
            return "enabled=1 and idAkcije=";
        }

        public int vratiID()
        {
            // Returns idAkcije, the same key the search condition ends with.
            return IdAkcije;
        }

        public string[] vratiNaziveKolona()
        {
            // Order matters: vratiUslovZaUpis drops the first entry, idAkcije, and the last,
            // idGrupe. The 13 names in between must match the values in vratiVrednostiZaUpis.
            return new string[] {
                "idAkcije",
                "idTipaAkcije",
                "idRutera",
                "commString",
                "ojd",
                "tipRezultata",
                "timeout",
                "brojPokusaja",
                "uslovZaProlaz",
                "vrednostZaProlaz",
                "periodProvere",
                "enabled",
                "port",
                "poredjenje",
                "idGrupe"
            };
        }

        public string vratiUslovZaUpis()
        {
            string[] kolone = vratiNaziveKolona();
            // Starts at index 1 and takes Length-2 entries, so 15 names give 13 columns,
            // idTipaAkcije through poredjenje.
            return string.Join(",", kolone, 1, kolone.Length - 2);
        }

        public OpstiObjekat popuniObjekat(DataRow redic)
        {
            Snmp s = new Snmp();
            // The idTipaAkcije column is never read, so the result keeps the fixed 3.
            s.IdAkcije = Convert.ToInt32(redic["idAkcije"].ToString());
            s.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            s.CommunityString = redic["commString"].ToString();
            s.Oid = redic["ojd"].ToString();
            s.TipRezultata = redic["tipRezultata"].ToString();
            s.Timeout = Convert.ToInt32(redic["timeout"].ToString());
            s.BrojPokusaja = Convert.ToInt32(redic["brojPokusaja"].ToString());
            s.UslovZaProlaz = redic["uslovZaProlaz"].ToString();
            // An empty or non-numeric value throws FormatException here, as with the int
            // conversions.
            s.VrednostZaProlaz = Convert.ToInt64(redic["vrednostZaProlaz"].ToString());
            s.PeriodProvere = Convert.ToInt32(redic["periodProvere"].ToString());
            s.Enabled = Convert.ToInt32(redic["enabled"].ToString());
            s.Port = Convert.ToInt32(redic["port"].ToString());
            s.Poredjenje = redic["poredjenje"].ToString();
            // Assigns the private field directly, which has the same effect as the IdGrupe setter.
            s.idGrupe = Convert.ToInt32(redic["idGrupe"].ToString());

            return s;
        }

        public string vratiVrednostiZaUpis()
        {
            // Builds 13 quoted values in the order of vratiUslovZaUpis. idGrupe is not written,
            // strings are escaped, and numbers are quoted too.
            return "'" + IdTipaAkcije + "','" + IdRutera + "','" + escape(CommunityString) + "','" +
                escape(Oid) + "','" +
                escape(TipRezultata) + "','" +
                Timeout + "','" +
                BrojPokusaja + "','" +
                escape(UslovZaProlaz) + "','" +
                VrednostZaProlaz + "','" +
                PeriodProvere + "','" +
                Enabled + "','" +
                Port + "','" +
                escape(Poredjenje) + "'";

        }

        #endregion
    }
}
