/*
 * Groups guild-step collections by category inside one collection whose own base step list is
 * empty, so each category's steps live in its sub-collection.
 */
using System.Collections.Generic;
using Inv;

namespace WoeTut
{
    public class MixedGuildCollection : RecAchArrowRoot.GuildCollection
    {
        private Dictionary<string, RecAchArrowRoot.GuildCollection> mDict = null;
        public MixedGuildCollection() : base(new RecAchArrowRoot.IGuildStep[]{})
        {
        }

        /// <summary>
        /// The first collection registered for a category wins. Later calls with the same category
        /// are ignored.
        /// </summary>
        public void SetCategoryGuildCollection(string category, RecAchArrowRoot.GuildCollection cc)
        {
            if (null == mDict)
            {
                mDict = new Dictionary<string, RecAchArrowRoot.GuildCollection>();
            }
            if (!mDict.ContainsKey(category))
            {
                mDict.Add(category, cc);
            }
        }

        /// <summary>
        /// Returns null when nothing was registered for the category or no category was set yet.
        /// </summary>
        public RecAchArrowRoot.GuildCollection GetGuildCollectionByCategory(string category)
        {
            if (null != mDict && mDict.ContainsKey(category))
            {
                return mDict[category];
            }
            return null;
        }
    }
}
