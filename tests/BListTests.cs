/*
 * The tests treat BList as an ordered list of moves. append adds at the end, take(i) removes and
 * returns the entry at index i (null when out of range), insert(i, move) puts one back at an
 * index, and removeFirst drops the head and reports whether there was one. Two lists model undo
 * and redo by using the end of each as its top.
 */
using Shisen;
using Xunit;

namespace Shisen.Tests
{
    public class BListTests
    {
        /// <summary>
        /// Only the tile argument varies, so each entry can be told apart by its tile alone.
        /// </summary>
        private static Move M(int tile)
        {
            return new Move(1, 2, 3, 4, tile, 5, 6);
        }

        private static int[] Tiles(BList list)
        {
            // count is read once before the loop. That holds only because each take is undone by
            // the insert in the same step, so the length stays fixed while walking.
            int[] tiles = new int[list.count()];
            for (int i = 0; i < tiles.Length; i++)
            {
                Move move = list.take(i);
                tiles[i] = move.tile;
                list.insert(i, move);
            }
            return tiles;
        }

        [Fact]
        public void SaveBoardWalkLeavesTheHistoryInOrder()
        {
            BList list = new BList();
            list.append(M(7));
            list.append(M(8));
            list.append(M(9));

            // SaveBoard reads each move with take(i) and puts it back with insert(i, move).
            Assert.Equal(new[] { 7, 8, 9 }, Tiles(list));
            // Walking a second time proves the first walk left both the order and the size
            // unchanged.
            Assert.Equal(new[] { 7, 8, 9 }, Tiles(list));
            Assert.Equal(3, list.count());
        }

        [Fact]
        public void UndoTakesTheNewestAndRedoGetsItBack()
        {
            BList undo = new BList();
            BList redo = new BList();
            undo.append(M(1));
            undo.append(M(2));
            undo.append(M(3));

            // count()-1 indexes the newest entry, so take there pops the top. From 1,2,3 it
            // returns 3, then 2, leaving only 1.
            Move newest = undo.take(undo.count() - 1);
            redo.append(newest);
            Move second = undo.take(undo.count() - 1);
            redo.append(second);

            Assert.Equal(3, newest.tile);
            Assert.Equal(2, second.tile);
            Assert.Equal(new[] { 1 }, Tiles(undo));

            // Redo plays the last undone move first.
            undo.append(redo.take(redo.count() - 1));
            Assert.Equal(new[] { 1, 2 }, Tiles(undo));
            Assert.Equal(new[] { 3 }, Tiles(redo));
        }

        [Fact]
        public void TakeFromTheMiddleAndRemoveFirstKeepTheRestLinked()
        {
            BList list = new BList();
            list.append(M(1));
            list.append(M(2));
            list.append(M(3));
            list.append(M(4));

            // On 1,2,3,4, take(2) removes the 3 from the middle. removeFirst then drops the 1,
            // leaving 2,4, and insert(0) puts the 9 before the new head.
            Assert.Equal(3, list.take(2).tile);
            Assert.True(list.removeFirst());
            Assert.Equal(new[] { 2, 4 }, Tiles(list));
            list.insert(0, M(9));
            Assert.Equal(new[] { 9, 2, 4 }, Tiles(list));
        }

        [Fact]
        public void AnEmptyListHasNothingToTake()
        {
            BList list = new BList();

            Assert.Equal(0, list.count());
            // Index 0 on an empty list and index -1 both give null rather than throwing. After one
            // append, index 1 is one past the end and also gives null.
            Assert.Null(list.take(0));
            Assert.Null(list.take(-1));
            Assert.False(list.removeFirst());
            list.append(M(1));
            Assert.Null(list.take(1));
            Assert.True(list.removeFirst());
            Assert.False(list.removeFirst());
            Assert.Equal(0, list.count());
        }
    }
}
