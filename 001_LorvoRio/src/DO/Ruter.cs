/*
 * Holds one router's IP address, login, password and name, and maps them to the ruter table
 * through the OpstiObjekat members. popuniObjekat reads a DataRow into a new instance. The insert
 * column list and the value list both leave out idRutera and follow the same order.
 */
using System;
using System.Linq;
using LorvoRio.DBBR;
using System.Data;

namespace LorvoRio.DO
{
    class Ruter : OpstiObjekat
    {
        private int idRutera;
        private string ipAdresa;
        private string username;
        private string password;
        private string naziv;

        public int IdRutera
        {
            get { return idRutera; }
            set { idRutera = value; }
        }
        public string IpAdresa
        {
            get { return ipAdresa; }
            set { ipAdresa = value; }
        }
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string Naziv
        {
            get { return naziv; }
            set { naziv = value; }
        }

        /// <summary>
        /// Doubles single quotes for the quoted literals in vratiVrednostiZaUpis; a null value
        /// stays null.
        /// </summary>
        private static string escape(string vrednost)
        {
            return vrednost == null ? null : vrednost.Replace("'", "''");
        }

        #region OpstiObjekat Members

        public string vratiNazivTabele()
        {
            return "ruter";
        }

        public string vratiUslovZaPretragu()
        {
            return "idRutera=";
        }

        public int vratiID()
        {
            return idRutera;
        }

        public string[] vratiNaziveKolona()
        {
            // The name is stored in the column naziv_rutera, not naziv, and popuniObjekat reads it
            // by that column name.
            return new string[] { "idRutera", "ipAdresa", "username", "password", "naziv_rutera" };
        }

        public string vratiUslovZaUpis()
        {
            // Takes the four entries after idRutera using a fixed count of 4. A column added to
            // vratiNaziveKolona is left out here until that count changes.
            return string.Join(",",vratiNaziveKolona(),1,4);
        }

        public OpstiObjekat popuniObjekat(DataRow redic)
        {
            Ruter r = new Ruter();
            r.IdRutera = Convert.ToInt32(redic["idRutera"].ToString());
            r.IpAdresa = redic["ipAdresa"].ToString();
            r.Username = redic["username"].ToString();
            r.Password = redic["password"].ToString();
            r.Naziv = redic["naziv_rutera"].ToString();
            return r;
        }

        public string vratiVrednostiZaUpis()
        {
           // All four strings are escaped and quoted in the order ipAdresa, username, password,
           // naziv_rutera, which matches vratiUslovZaUpis.
           return "'" + escape(IpAdresa) + "','" + escape(Username) + "','" + escape(Password) + "','" + escape(Naziv) + "'";

        }

        #endregion
    }
}
