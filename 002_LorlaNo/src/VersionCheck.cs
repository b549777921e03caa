/*
 * Declares the VersionCheck enum with three values: Newer, Same, Older.
 */
namespace LorlaNo
{
    enum VersionCheck { Newer, Same, Older }
}
