using System.Collections.Generic;

namespace Basic.Managers
{
    // Tabs drawn over each other: Outline(tab) brings one tab to the front (depth raised by offset) and gives it its
    // outline sprite (widened by the outline width); the others go back to their own sprite and depth.
    public class MutualDepthController
    {
        private class Entry
        {
            public UISprite sprite;
            public string outlineSprite;
            public int outlineWidth;
            public string normalSprite;
            public int depth;
            public int width;
        }

        private readonly List<Entry> _entries = new List<Entry>();

        public void Add(UISprite sprite, string outlineSprite, int outlineWidth)
        {
            if (sprite == null) return;
            _entries.Add(new Entry
            {
                sprite = sprite, outlineSprite = outlineSprite, outlineWidth = outlineWidth,
                normalSprite = sprite.spriteName, depth = sprite.depth, width = sprite.width,
            });
        }

        public void Outline(UISprite selected, int offset, bool outline)
        {
            Reset();
            Entry e = _entries.Find(it => it.sprite == selected);
            if (e == null) return;
            e.sprite.depth = e.depth + offset;
            if (!outline) return;
            if (!string.IsNullOrEmpty(e.outlineSprite)) e.sprite.spriteName = e.outlineSprite;
            e.sprite.width = e.width + e.outlineWidth;
        }

        public void Reset()
        {
            foreach (Entry e in _entries)
            {
                if (e.sprite == null) continue;
                e.sprite.spriteName = e.normalSprite;
                e.sprite.depth = e.depth;
                e.sprite.width = e.width;
            }
        }
    }
}
