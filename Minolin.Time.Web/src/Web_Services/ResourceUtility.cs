/*
 * Turns a slash-separated string resource into a list of NameIDPair, either numbering each segment
 * from 1 or reading alternating name and id segments. Non-empty results are cached per resource
 * name in a static dictionary shared by all callers.
 */
using Minolin.Time.Web.Properties;
using System.Collections.Generic;

namespace Minolin.Time.Web.Web_Services
{
    public class ResourceUtility
    {
        private static Dictionary<string, List<NameIDPair>> NameIDPairs = new Dictionary<string, List<NameIDPair>>();
        public static List<NameIDPair> RetrieveNameIDPair(string resourceName, ExtractType extractType = ExtractType.Sequential)
        {
            lock (NameIDPairs)
            {
                // The cached list instance itself is returned, so a caller that changes it changes
                // the cache.
                if (NameIDPairs.ContainsKey(resourceName)) return NameIDPairs[resourceName];
            }

            char SEPERATOR = '/';
            int START_ID = 1;
            List<NameIDPair> result = null;

            result = new List<NameIDPair>();
            string text = Resources.ResourceManager.GetString(resourceName);
            string[] parts = text.Split(SEPERATOR);

            switch (extractType)
            {
                // "Apple/3/Pear/7" gives (3, Apple) and (7, Pear). A trailing name with no id is
                // dropped, and a non-numeric id stops parsing but keeps the pairs already read.
                case ExtractType.Custom:

                    bool name = true;
                    string cur_name = null;                
                    foreach (string part in parts)
                    {
                        if (name)
                        {
                            cur_name = part;
                        }
                        else
                        {
                            int id;
                            if (!int.TryParse(part, out id))
                                break;
                            result.Add(new NameIDPair(id, cur_name));
                        }
                        name = !name;
                    }
                    break;
                case ExtractType.Sequential:
                    // "A/B" gives (1, A) and (2, B).
                    int cur_id = START_ID;
                    foreach (string part in parts)
                    {
                        result.Add(new NameIDPair(cur_id, part));
                        cur_id++;
                    }
                    break;
            }

            // Empty results are not cached, so they are parsed again on every call.
            if (result.Count > 0)
            {
                lock (NameIDPairs)
                {
                    NameIDPairs[resourceName] = result;
                }
            }

            return result;
        }  
    }
}
