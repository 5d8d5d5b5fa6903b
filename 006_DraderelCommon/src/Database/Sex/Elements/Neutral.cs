/*
 * Holds a fixed list of first names in one public static array, with each name given in two
 * spellings.
 */
namespace Draderel.Common.Database.Sex.Elements
{
    public class Neutral
    {
        /// <summary>
        /// There are 25 names and 50 entries, in alphabetical order. Each name appears first
        /// capitalized and then in lowercase, so an exact, case-sensitive match such as
        /// Array.Contains finds "Kim" or "kim". A mixed form such as "KIM" has no entry and is not
        /// found. The field is not readonly, so any code can replace the array.
        /// </summary>
        public static string[] Names = new[]
                                        {
                                            "Alexis", "alexis",
                                            "Auguste", "auguste",
                                            "Carol", "carol",
                                            "Chris", "chris",
                                            "Conny", "conny",
                                            "Dominique", "dominique",
                                            "Eike", "eike",
                                            "Folke", "folke",
                                            "Gabriele", "gabriele",
                                            "Gerrit", "gerrit",
                                            "Heilwig", "heilwig",
                                            "Jean", "jean",
                                            "Kay", "kay",
                                            "Kersten", "kersten",
                                            "Kim", "kim",
                                            "Leslie", "leslie",
                                            "Maris", "maris",
                                            "Maxime", "maxime",
                                            "Nicola", "nicola",
                                            "Nikola", "nikola",
                                            "Patrice", "patrice",
                                            "Sandy", "sandy",
                                            "Sascha", "sascha",
                                            "Toni", "toni",
                                            "Winnie", "winnie"
                                        };
    }
}
