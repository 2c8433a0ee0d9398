namespace Shisen
{
    /// <summary>
    /// The undo and redo history: Moves chained through Move.Next, oldest first, in the manner of
    /// CList. The newest move is take(count() - 1).
    /// </summary>
    public class BList
    {
        Move FirstPtr;
        int Count;

        public BList()
        {
            Count = 0;
            FirstPtr = null;
        }

        public int count()
        {
            return Count;
        }

        /// <summary>
        /// A null item is ignored. Next is reset, so the item ends the list.
        /// </summary>
        public void append(Move item)
        {
            insert(Count, item);
        }

        public bool removeFirst()               // just deletes it
        {
            if (FirstPtr == null)
            {
                return false;
            }
            FirstPtr = FirstPtr.Next;
            Count--;
            return true;
        }

        /// <summary>
        /// Valid indexes run from 0 to Count-1; anything else returns null. The removed item is
        /// unlinked, so take(i) followed by insert(i, item) leaves the list as it was.
        /// </summary>
        public Move take(int index)
        {
            if ((index < 0) || (index > Count - 1))
                return null;
            Move fptr = FirstPtr;
            if (index == 0)
            {
                FirstPtr = fptr.Next;
            }
            else
            {
                Move bptr = FirstPtr;
                for (int i = 0; i < index; i++)
                {
                    bptr = fptr;
                    fptr = fptr.Next;
                }
                bptr.Next = fptr.Next;
            }
            fptr.Next = null;
            Count--;
            return fptr;
        }

        /// <summary>
        /// Puts the item at the given index (0-based); an index past the end appends it. A null
        /// item is ignored.
        /// </summary>
        public void insert(int index, Move item)
        {
            if (item == null)
            {
                return;
            }
            if (index <= 0 || FirstPtr == null)
            {
                item.Next = FirstPtr;
                FirstPtr = item;
            }
            else
            {
                Move fptr = FirstPtr;
                for (int i = 1; i < index && fptr.Next != null; i++)
                {
                    fptr = fptr.Next;
                }
                item.Next = fptr.Next;
                fptr.Next = item;
            }
            Count++;
        }
    }

    /// <summary>
    /// One step of the history. tile is the kind of a removed pair, or FROMTO, VATTRACT or
    /// HATTRACT for a tile that fell or lines that closed a gap.
    /// </summary>
    public class Move
    {
        public int x1;
        public int y1;
        public int x2;
        public int y2;
        public int tile;
        public int ord1;
        public int ord2;
        public Move Next;

        public Move(int x1, int y1, int x2, int y2, int tile, int ord1, int ord2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            this.tile = tile;
            this.ord1 = ord1;
            this.ord2 = ord2;
            this.Next = null;
        }
    }
}
