/*
 * Keeps Found records in a hand-built singly linked list threaded through each node's Next field,
 * with FirstPtr as head and Count kept by hand beside it. Nodes leave from the front through
 * takeFirst or removeFirst, or from any position through take. Each of these, and append, moves
 * the CurPtr cursor.
 */
using System.Windows;

namespace Shisen
{
    class CList
    {
        Found FirstPtr;
        Found CurPtr;
        int Count;
        bool AutoDelete;

        public CList()
        {
            Count = 0;
            FirstPtr = null;
        }

        /// <summary>
        /// Returns the old head and makes its successor the new head. An empty list returns null
        /// and also clears CurPtr.
        /// </summary>
        public Found takeFirst()               // takes it and purges the slot !!!
        {
            if (FirstPtr == null)
            {
                CurPtr = null;
                return null;
            }

            Found fptr = FirstPtr;
            CurPtr = FirstPtr.Next;
            if (Count > 0)
            {
                Count--;
            }
            else
            {
                FirstPtr = null;
                return null;
            }
            FirstPtr = CurPtr;
            return fptr;
        }

        public int count()
        {
            return Count;
        }

        public void append(Found item)
        {
            if (item == null)
            {
                return;
            }

            if (FirstPtr == null)
            {
                FirstPtr = item;
                item.Next = null;
                Count = 1;
                CurPtr = FirstPtr;
                return;
            }
            // Walks from the head to the tail, so each append costs time in proportion to the list
            // length. CurPtr is left on the old tail, not on the new item: appending C to A,B
            // leaves CurPtr on B and Count at 3.
            Found fptr = FirstPtr;
            while (fptr.Next != null)               // Seek end of Last item
            {
                fptr = fptr.Next;
            }
            fptr.Next = item;
            item.Next = null;
            Count += 1;
            CurPtr = fptr;
        }

        public bool removeFirst()               // just deletes it
        {
            if (FirstPtr == null)
            {
                return false;
            }
            CurPtr = FirstPtr.Next;
            // Both branches do the same decrement, so AutoDelete does not change the outcome.
            if (AutoDelete)
            {
                if (Count > 0)
                    Count--;
                else
                    return false;
            }
            else if (Count > 0)
                Count--;
            else
                return false;

            FirstPtr = CurPtr;
            return true;
        }

        public Found take(int index)               // takes the link at the given
        {
            // index (0-based) out of the list.
            Found fptr = FirstPtr;
            Found bptr = FirstPtr;
            // An index outside 0..Count-1 returns null and leaves the list unchanged. The index 0
            // path does not move CurPtr.
            if ((index < 0) || (index > Count - 1))
                return null;
            if (index == 0)
            {
                Count--;
                if (Count > 0)
                    FirstPtr = fptr.Next;
                else
                    FirstPtr = null;
                return fptr;
            }
            // bptr trails fptr by one node. For A,B,C and index 2 the loop ends with bptr=B and
            // fptr=C. B.Next then becomes null, CurPtr lands on B, Count drops to 2 and C is
            // returned.
            for (int i = 0; i < index; i++)
            {
                bptr = fptr;
                fptr = fptr.Next;
            }
            bptr.Next = fptr.Next;
            if (bptr.Next != null)        // fptr was not last
                CurPtr = bptr.Next;
            else
                CurPtr = bptr;
            Count--;
            return fptr;
        }
    }

    /// <summary>
    /// A standalone copy of a MainWindow.Link. Its four LinkPath structs are copied by value into a
    /// new array, so the source must carry at least four path entries.
    /// </summary>
    public class Found
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
        public int tile;
        public MainWindow.LinkPath[] linkPath;
        public Found Next;

        public Found(MainWindow.Link plink)
        {
            x1 = plink.x1;
            y1 = plink.y1;
            x2 = plink.x2;
            y2 = plink.y2;
            tile = plink.tile;
            this.Next = null;
            linkPath = new MainWindow.LinkPath[4];
            for (int i = 0; i < 4; i++)
            {
                linkPath[i] = plink.linkPath[i];
            }
        }
    }
}
