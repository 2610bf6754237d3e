/*
 * Keeps the items whose text contains every query character in order, not necessarily next to each
 * other, and is used by the publish dialog's search box.
 */
namespace BranoTro.Evo.Connector.UiAdapters
{
    public static class SearchFunctionTool
    {
        public static List<T> FuzzySearch<T>(List<T> items, string searchItem, Func<T, string> toString)
        {
            var searchResults = new List<T>();
            // Only the query is lowercased here. The toString delegate must lowercase item text
            // for the match to ignore case.
            searchItem = searchItem.ToLower();

            foreach (var item in items)
            {
                int searchIndex = 0;
                string str = toString(item);

                for (int strIndex = 0; strIndex < str.Length; strIndex++)
                {
                    char charFromStr = str[strIndex];
                    // For example, the query "gs" matches "geosect": 'g' matches at position 0,
                    // and 's' matches at position 3.
                    if (searchIndex == searchItem.Length) break;

                    if (charFromStr == searchItem[searchIndex])
                    {
                        searchIndex += 1;
                    }
                }

                // An empty query matches every item, because 0 equals its length.
                if (searchIndex == searchItem.Length)
                {
                    searchResults.Add(item);
                }
            }

            return searchResults;
        }
    }
}
