/*
 * Interface of seven members returning strings, an int, a string array, and an OpstiObjekat filled
 * from a DataRow.
 */
using System;
using System.Data;

namespace LorvoRio.DBBR
{
    public interface OpstiObjekat
    {
        String vratiNazivTabele();
        String vratiUslovZaPretragu();
        int vratiID();
        String[] vratiNaziveKolona();
        String vratiUslovZaUpis();
        OpstiObjekat popuniObjekat(DataRow redic);
        String vratiVrednostiZaUpis();
    }
}
