/*
 * Holds one check result for the last_info table and maps it through the OpstiObjekat members, so
 * a generic broker can read and write it without knowing its fields. popuniObjekat builds a new
 * instance from a DataRow. vratiUslovZaUpis gives the insert column list and vratiVrednostiZaUpis
 * gives the quoted value list; both skip idLastInfo and keep the same order.
 */
using System;
using System.Linq;
using LorvoRio.DBBR;
using System.Data;

namespace LorvoRio.DO
{
    public class LastInfo : OpstiObjekat
    {
        private int idLastInfo;
        private int idGrupe;
        private int idRutera;
        private int idTipaAkcije;
        private int idAkcije;
        private int rezultatTesta;
        private string timestamp;
        private string poruka;

        public int IdLastInfo
        {
            get { return idLastInfo; }
            set { idLastInfo = value; }
        }
        public int IdGrupe
        {
            get { return idGrupe; }
            set { idGrupe = value; }
        }
        public int IdRutera
        {
            get { return idRutera; }
            set { idRutera = value; }
        }
        public int IdTipaAkcije
        {
            get { return idTipaAkcije; }
            set { idTipaAkcije = value; }
        }
        public int IdAkcije
        {
            get { return idAkcije; }
            set { idAkcije = value; }
        }
        public int RezultatTesta
        {
            get { return rezultatTesta; }
            set { rezultatTesta = value; }
        }
        public string Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
        public string Poruka
        {
            get { return poruka; }
            set { poruka = value; }
        }

        /// <summary>
        /// Not among the column names or the insert values, so it travels only in memory with the
        /// object and never reaches the table.
        /// </summary>
        public int RanijeStanje { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}", IdLastInfo, idGrupe, idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside the '...' literals built below. Null
        /// stays null, and string concatenation then leaves nothing between the quotes.
        /// </summary>
        private static string escape(string vrednost)
        {
            return vrednost == null ? null : vrednost.Replace("'", "''");
        }

        #region OpstiObjekat Members

        public string vratiNazivTabele()
        {
            return "last_info";
        }

        public string vratiUslovZaPretragu()
        {
            // Ends in "=" with no value, so the id has to be appended after it to form a complete
            // condition.
            return "idLastInfo=";
        }

        public int vratiID()
        {
            return IdLastInfo;
        }

        public string[] vratiNaziveKolona()
        {
            // Order matters here: vratiUslovZaUpis drops the first entry, and the seven names that
            // remain must line up with the seven values from vratiVrednostiZaUpis.
            return new string[] {"idLastInfo" ,"idGrupe", "idRutera", "idTipaAkcije", "idAkcije", "rezultatTesta", "timestamp", "poruka" };
        }

        public string vratiUslovZaUpis()
        {
            string[] kolone = vratiNaziveKolona();
            // Starts at index 1 and takes Length-1 entries. With eight names this gives the seven
            // after idLastInfo:
            // "idGrupe,idRutera,idTipaAkcije,idAkcije,rezultatTesta,timestamp,poruka".
            return string.Join(",", kolone, 1, kolone.Length - 1);
        }

        /// <summary>
        /// RanijeStanje is not read from the row and stays 0.
        /// </summary>
        public OpstiObjekat popuniObjekat(DataRow redic)
        {
            LastInfo li = new LastInfo();
            // Each value goes through ToString before Convert.ToInt32, so a DBNull column becomes
            // an empty string and throws FormatException.
            li.IdLastInfo = Convert.ToInt32(redic["idLastInfo"].ToString());
            li.IdGrupe = Convert.ToInt32(redic["idGrupe"].ToString());
            li.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            li.IdTipaAkcije = Convert.ToInt32(redic["idTipaAkcije"].ToString());
            li.IdAkcije = Convert.ToInt32(redic["idAkcije"].ToString());
            li.RezultatTesta = Convert.ToInt32(redic["rezultatTesta"].ToString());
            li.Timestamp = redic["timestamp"].ToString();
            li.Poruka = redic["poruka"].ToString();
            return li;
        }

        public string vratiVrednostiZaUpis()
        {
            // Numbers are quoted as well. timestamp and poruka are escaped, so a poruka of it's is
            // written as 'it''s' and the literal stays intact.
            return "'" + idGrupe + "','" + idRutera + "','" + idTipaAkcije + "','" + idAkcije + "','" + rezultatTesta + "','" + escape(timestamp) + "','" + escape(poruka) + "'";
        }
        #endregion
    }
}
