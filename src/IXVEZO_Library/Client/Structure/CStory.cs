using System.Collections.Generic;
using System.Linq;

namespace IXVEZO_Library.Client.Structure
{
    /// <summary>
    /// Remembers a story's text when first met, so that positions taken from that text can be
    /// found again once characters have been inserted into the story.
    /// </summary>
    public class CStory
    {
        private readonly InDesign.Story story;
        private readonly string text;
        private readonly List<int> insertions = new List<int>();

        public CStory(InDesign.Story story)
        {
            this.story = story;
            text = story.Contents.ToString();
        }

        /// <summary>
        /// Notes, for each character inserted since the text was remembered, the 1-based position
        /// in that text before which it stands.
        /// </summary>
        public void UpdateStoryTagPosition()
        {
            string current = story.Contents.ToString();
            int kept = 0;

            insertions.Clear();
            foreach (char character in current)
            {
                if (kept < text.Length && character == text[kept])
                {
                    kept++;
                }
                else
                {
                    insertions.Add(kept + 1);
                }
            }
        }

        /// <summary>
        /// How many inserted characters stand before the position pos of the remembered text.
        /// </summary>
        public int GetIndex(int pos)
        {
            return insertions.Count(position => position <= pos);
        }
    }
}
