using System.Collections.Generic;
using UnityEngine;

namespace Basic.Managers
{
    // A grid of copies of a template child (the descendant "template", else the first child): Reset(rows, columns,
    // count) keeps rows x columns items, at most count (maxItemCount), laid out row by row, spacing apart (the same step
    // both ways), template hidden.
    public class Phalanx : MonoBehaviour
    {
        public GameObject template;
        public float spacing = 100f;
        public int maxColumns = 1;
        public int maxItemCount;
        public List<GameObject> items = new List<GameObject>();

        public void Reset(int rows, int columns, int count)
        {
            PhalanxLayout.Fill(transform, ref template, items, Mathf.Max(0, Mathf.Min(count, rows * columns)));
            maxItemCount = items.Count;
            if (columns <= 0) columns = 1;
            for (int i = 0; i < items.Count; i++)
                items[i].transform.localPosition = new Vector3(i % columns * spacing, -(i / columns) * spacing, 0f);
        }

        public GameObject Get(int index)
        {
            return index >= 0 && index < items.Count ? items[index] : null;
        }

        public T Get<T>(int index) where T : Component
        {
            return Pool.GetComponent<T>(Get(index));
        }
    }

    // Grid whose start and steps are set apart (m_InitPosition, m_Spacing), of count items at most rows × columns;
    // ResetPosition moves the items again.
    // maxItemCount is the number of items the last Reset built (its callers walk the items by it).
    public class PhalanxBox : MonoBehaviour
    {
        public GameObject template;
        public Vector2 m_InitPosition = Vector2.zero;
        public Vector2 m_Spacing = new Vector2(100f, -100f);
        public int maxColumns = 1;
        public int maxItemCount;
        public List<GameObject> items = new List<GameObject>();

        private int _columns = 1;

        public void Reset(int rows, int columns, int count)
        {
            _columns = columns <= 0 ? 1 : columns;
            PhalanxLayout.Fill(transform, ref template, items, Mathf.Max(0, Mathf.Min(count, rows * _columns)));
            maxItemCount = items.Count;
            ResetPosition(m_InitPosition, m_Spacing);
        }

        public void ResetPosition(Vector2 initPosition, Vector2 spacing)
        {
            m_InitPosition = initPosition;
            m_Spacing = spacing;
            for (int i = 0; i < items.Count; i++)
                items[i].transform.localPosition = new Vector3(initPosition.x + i % _columns * spacing.x, initPosition.y + i / _columns * spacing.y, 0f);
        }

        public GameObject Get(int index)
        {
            return index >= 0 && index < items.Count ? items[index] : null;
        }
    }

    // A team row: like Phalanx with a two-axis step; ResetPosition lays the items out again.
    public class PhalanxTeam : MonoBehaviour
    {
        public GameObject template;
        public Vector2 spacing = new Vector2(100f, -100f);
        public List<GameObject> items = new List<GameObject>();

        private int _columns = 1;

        public void Reset(int rows, int columns, int count)
        {
            PhalanxLayout.Fill(transform, ref template, items, count);
            _columns = columns <= 0 ? 1 : columns;
            ResetPosition();
        }

        public void ResetPosition()
        {
            for (int i = 0; i < items.Count; i++)
                items[i].transform.localPosition = new Vector3(i % _columns * spacing.x, i / _columns * spacing.y, 0f);
        }
    }

    // A grid built from data: Build<TItem, TData>(rows, columns, datas) makes one item per datum, puts TItem on it
    // and hands it its datum (IAsynPhalanxItem<TData>.data). asynCount is the number of items built.
    public class AsynPhalanx : MonoBehaviour
    {
        public GameObject template;
        public Vector2 spacing = new Vector2(100f, -100f);
        public float asynTime = 0.05f;
        public List<GameObject> items = new List<GameObject>();

        public int asynCount
        {
            get { return items.Count; }
        }

        public void Build<TItem, TData>(int rows, int columns, TData[] datas) where TItem : Component, IAsynPhalanxItem<TData>
        {
            int count = datas == null ? 0 : datas.Length;
            PhalanxLayout.Fill(transform, ref template, items, count);
            if (columns <= 0) columns = 1;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].transform.localPosition = new Vector3(i % columns * spacing.x, i / columns * spacing.y, 0f);
                Pool.GetComponent<TItem>(items[i]).data = datas[i];
            }
        }

        // Centres the items on the phalanx horizontally.
        public void AlignMiddle()
        {
            if (items.Count == 0) return;
            float min = float.MaxValue, max = float.MinValue;
            foreach (GameObject item in items)
            {
                min = Mathf.Min(min, item.transform.localPosition.x);
                max = Mathf.Max(max, item.transform.localPosition.x);
            }
            float shift = -(min + max) / 2f;
            foreach (GameObject item in items) item.transform.localPosition += new Vector3(shift, 0f, 0f);
        }
    }

    public interface IAsynPhalanxItem<T>
    {
        T data { get; set; }
    }

    // The plain item of an AsynPhalanx whose items only mark a position (page dots).
    public class AsynPhalanxItem : MonoBehaviour, IAsynPhalanxItem<object>
    {
        public object data { get; set; }
    }

    internal static class PhalanxLayout
    {
        // Keeps exactly count copies of the template under root (extra ones destroyed, missing ones cloned).
        internal static void Fill(Transform root, ref GameObject template, List<GameObject> items, int count)
        {
            if (template == null)
            {
                Transform t = UIUtil.GetChildByName<Transform>(root.gameObject, "template", true);
                if (t == null && root.childCount > 0) t = root.GetChild(0);
                if (t != null) template = t.gameObject;
            }
            items.RemoveAll(it => it == null);
            while (items.Count > count)
            {
                GameObject last = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
                Object.Destroy(last);
            }
            if (template == null)
            {
                if (count > 0) Log.Warning(root.name + ": phalanx without a template");
                return;
            }
            template.SetActive(false);
            while (items.Count < count)
            {
                GameObject item = (GameObject)Object.Instantiate(template);
                item.name = template.name + items.Count;
                item.transform.parent = root;
                item.transform.localScale = template.transform.localScale;
                item.transform.localRotation = template.transform.localRotation;
                item.SetActive(true);
                items.Add(item);
            }
        }
    }
}
