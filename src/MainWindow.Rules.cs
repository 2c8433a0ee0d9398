/*
 * Applies the board rules of a tile-matching game to the shared `field` grid, which is stored row
 * by row at index `y * X_tiles() + x` with row 0 at the top. After a pair is removed, `Gravity`
 * and `FallTile` compact tiles, `UnGravity` reverses that shift, and `Attraction` closes empty
 * interior rows and columns. Moves that change the board are appended to `_undo`. Hints come from
 * `GetHint_S`, which calls `FindPath`, which builds links of up to three straight segments from
 * `FindSimplePath` and `CanMakePath`. When animation is wanted, tiles move through `MoveTile` on
 * the calling thread if `VerifyAccess` succeeds, and otherwise through a blocking `Dispatcher`
 * call. `SaveBoard` and `LoadBoard` use one tagged binary layout, and the mouse handlers turn a
 * cube placement into grid coordinates.
 */
using System;
using System.IO;
using Shisen.Properties;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Shisen
{
    /// <summary>
    /// Gravity, fall, attraction, path finding, and saving and loading a board.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Reverses a gravity shift for the removed pair in `m`: each column above a removed cell
        /// is pushed back up one row, and the two tiles are put back into their cells. Nothing
        /// happens unless gravity or fall is enabled. With `Update` false only `field` values
        /// shift; the tiles are neither redrawn nor restored.
        /// </summary>
        public void UnGravity(Move m, bool Update){
            if( GravityFlag() || FallFlag() ){
                int countY;
                int UngravityHeight = 0;
                bool samePlace;
                if(m.x1 == m.x2) 
                    samePlace=true;
                else
                    samePlace=false;
                // Swaps the two ends so that (x2,y2) is the lower cell. Its column is then
                // reopened first, and the shift for the upper cell acts on rows that have already
                // been raised.
                if(m.y1>m.y2){
                    int work;
                    work=m.x1;
                    m.x1=m.x2;
                    m.x2=work;
                    work=m.y1;
                    m.y1=m.y2;
                    m.y2=work;
                    work=m.ord1;
                    m.ord1=m.ord2;
                    m.ord2=work;
                }

                if(Update){
                    for(countY=0; countY < Y_tiles(); countY++){
                        if (GetField(m.x2, countY) != EMPTY) {
                            UngravityHeight = Y_tiles() - countY;
                            break;
                        }
                    }
                    if(samePlace)
                        UngravityHeight += 2;
                    else
                        UngravityHeight++;
                }

                // Runs only if a tile now occupies the removed cell. Rows 0..y2-1 each take the
                // value of the row below, so the stack above the cell moves up one row and row
                // y2-1 receives the tile that had dropped into it.
                if (GetField(m.x2, m.y2) != EMPTY) {
                    for (countY = 0; countY < m.y2; countY++) {
                        // Visual moves and ordinals are copied only for cells that are occupied;
                        // empty cells just get their field value copied.
                        if(Update && GetField(m.x2, countY+1) != EMPTY){
                            MoveTile(m.x2, countY, GetOrdinal(m.x2, countY+1), X_tiles());
			    SetFieldOrdinal(m.x2, countY, GetOrdinal(m.x2, countY+1));
                        }
                        SetField(m.x2, countY, GetField(m.x2, countY + 1));
                    }
                }

                if(Update && !samePlace){
                    for(countY=0;countY<Y_tiles();countY++){
                        if (GetField(m.x1, countY) != EMPTY) {
                            UngravityHeight = Y_tiles() - countY;
                            break;
                        }
                    }
                    UngravityHeight++;
                }
                if (GetField(m.x1, m.y1) != EMPTY) {
                    for (countY = 0; countY < m.y1; countY++) {
                        if(Update && GetField(m.x1, countY + 1) != EMPTY){
                            MoveTile(m.x1, countY, GetOrdinal(m.x1, countY + 1), X_tiles());
			    SetFieldOrdinal(m.x1, countY, GetOrdinal(m.x1, countY+1));
                        }
                        SetField(m.x1, countY, GetField(m.x1, countY + 1));
                    }
                }

                // Puts both removed tiles back on screen and records their ordinals and placements
                // (`y * X_tiles() + x`) so that the cube and the grid agree again.
                if(Update){
                    RestoreTile(m.y1 * X_tiles() + m.x1, m.ord1);
		    SetFieldOrdinal(m.x1, m.y1, m.ord1);
                    myCubes[m.ord1].placement = m.y1 * X_tiles() + m.x1;

                    RestoreTile(m.y2 * X_tiles() + m.x2, m.ord2);
		    SetFieldOrdinal(m.x2, m.y2, m.ord2);
                    myCubes[m.ord2].placement = m.y2 * X_tiles() + m.x2;
                }
            }
            else
                return;
        }

        /// <summary>
        /// Stores a mark value on one cell. Coordinates at or past the board width or height are
        /// ignored.
        /// </summary>
        public void SetMark(int x, int y, int value){
	  if ((x >= X_tiles() || y >= Y_tiles()))
            return;
	  field[y*X_tiles() + x].m = value;
        }

        /// <summary>
        /// Redraws the selection marker of one cell: the currently marked cell gets a square
        /// marker, and any other cell has its marker reset through `firstMarker`.
        /// </summary>
        public void UpdateField(int x, int y){
            if(x==mark_x && y==mark_y)
                SetSquareMarker(255, 255, 0, 0, (y * X_tiles() + x));
            else
                firstMarker = ResetSquareMarker(firstMarker, (y * X_tiles() + x));
        }

        /// <summary>
        /// Dispatcher target that takes its arguments packed in a `MoveStr`. It performs the same
        /// move and ordinal update as the direct path in `Gravity` and `Attraction`.
        /// </summary>
        public void MoveTile2(MoveStr mov){
            MoveTile(mov.toX, mov.toY, mov.tileOrdinal, mov.nx);
            SetFieldOrdinal(mov.toX, mov.toY, mov.tileOrdinal);
        }
        /// <summary>
        /// Same as `MoveTile2`, but uses the green move animation that `FallTile` needs.
        /// </summary>
        public void MoveTileGreen2(MoveStr mov){
            MoveTileGreen(mov.toX, mov.toY, mov.tileOrdinal, mov.nx);
            SetFieldOrdinal(mov.toX, mov.toY, mov.tileOrdinal);
        }

        /// <summary>
        /// Compacts column `col`, and then `col2` if it differs, toward the bottom row. `to_y` is
        /// the next free destination and `from_y` is the next source. The scan stops once `i` empty
        /// sources have been passed. Example with 6 rows, tiles at rows 2, 4 and 5, and row 3 just
        /// removed: rows 5 and 4 are skipped, the empty row 3 drops `i` to 1, the tile at row 2
        /// moves to row 3, and the empty row 1 drops `i` to 0 and ends the scan.
        /// </summary>
        public void Gravity(int col, int col2, bool update){

            if ( !(gravity_flag || fall_flag) ){
                return;
            }

            int i, to_y;
            int last = 0;
            if (col == col2) {
                // The first hole passed costs one count, and each further gap ends the run. With
                // two holes in one column, one extra count lets the scan pass the second hole.
                i = 3;	// if update draws animation, 2 tiles must be remove at once, so set 3.
            } else {
                i = 2;	// if update draws animation, 1 tile will be remove, so set 2.
            }
            to_y = Y_tiles() - 1;
            for (int from_y = Y_tiles() - 1; from_y >= 0; ) {
                last++;
                // The destination is already filled, so both cursors move up together.
                if (GetField(col, to_y) != EMPTY) {
                    from_y--;
                    to_y--;
                    continue;
                }
                if (GetField(col, from_y) != EMPTY) {
                    SetField(col, to_y, GetField(col, from_y));
                    if (update) {
                      try{
                        // `VerifyAccess` throws when called off the thread that owns the material,
                        // and the catch then marshals the move to the dispatcher. `Wait` blocks
                        // until it has run, so `field` and the on-screen tile stay in step before
                        // the loop continues.
                        myCubes[from_y*X_tiles()+col].side2.Material.VerifyAccess();
                        MoveTile(col, to_y, GetOrdinal(col, from_y), X_tiles());
			SetFieldOrdinal(col, to_y, GetOrdinal(col, from_y));
                      }
                      catch{
                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(col, to_y, GetOrdinal(col, from_y), X_tiles())).Wait();
                      }
                    }
                    // The source is cleared after the copy, so a tile is never present in two
                    // cells at once.
                    SetField(col, from_y, EMPTY);
                    to_y--;
                    from_y--;
                } else {
                    from_y--;
                    i--;
                }
                if(i==0){
                  last--;
                  break;
                }
            }
            // Resets the counter for the second column. Only one hole can be in it, because the
            // case of one shared column was handled above.
            i=2;
            last=0;
            if(col!=col2){
                to_y = Y_tiles() - 1;
                for (int from_y = Y_tiles() - 1; from_y >= 0; ) {
                    last++;
                    if (GetField(col2, to_y) != EMPTY) {
                        from_y--;
                        to_y--;
                        continue;
                    }
                    if (GetField(col2, from_y) != EMPTY) {
                        SetField(col2, to_y, GetField(col2, from_y));
                        if (update) {
                          try{
                            myCubes[from_y*X_tiles()+col2].side2.Material.VerifyAccess();
                            MoveTile(col2, to_y, GetOrdinal(col2, from_y), X_tiles());
			    SetFieldOrdinal(col2, to_y, GetOrdinal(col2, from_y));
                          }
                          catch{
                            Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(col2, to_y, GetOrdinal(col2, from_y), X_tiles())).Wait();
                          }
                        }
                        SetField(col2, from_y, EMPTY);
                        to_y--;
                        from_y--;
                    } else {
                        from_y--;
                        i--;
                    }
                    if(i==0){
                        last--;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Closes empty lines inside the tile area. On each pass it looks for a fully empty column
        /// that has tiles on both sides and, only if there is none, a fully empty row of the same
        /// kind. The tiles on the side nearer the board edge are shifted one step into the gap.
        /// Passes repeat until none moves anything. With `NoDisplay` true only `field` changes.
        /// Each shift is appended to `_undo`.
        /// </summary>
        public void Attraction(bool NoDisplay){
            int x, y;
            bool seenTiles, restEmpty = true, return_value;
            int line;

            do{
                return_value = false;
                line = -1;
                seenTiles = false;
                // Scans columns from the left: a column containing a tile sets `seenTiles` and
                // clears `line`, and a column that is fully empty after one that held tiles sets
                // `line` to its index. The scan stops at the first such empty column.
                for (x = 0; x < X_tiles(); x++) {
                    if(seenTiles && line!=-1)
                        break;
                    for (y = 0; y < Y_tiles(); y++) {
                        if(GetField(x, y) != EMPTY){
                            seenTiles = true;
                            line = -1;
                            break;
                        }
                        if(seenTiles)
                            line = x;
                    }
                }
                // If every column to the right of the candidate is also empty, the gap is the
                // outer margin rather than a hole between tiles, so it is discarded.
                if(line != -1){
                    restEmpty = true;
                    for (x = line + 1; x < X_tiles(); x++) {
                        for (y = 0; y < Y_tiles(); y++) {
                            if (GetField(x, y) != EMPTY) {
                                restEmpty = false;
                                break;
                            }
                        }
                        if(!restEmpty)
                            break;
                    }
                }
                if(restEmpty)
                    line = -1;
                // Runs the same search over rows, used only when no interior empty column was
                // found.
                if(line==-1){
                    seenTiles = false;
                    for (y = 0; y < Y_tiles(); y++) {
                        if(seenTiles && line!=-1)
                            break;
                        for (x = 0; x < X_tiles(); x++) {
                            if(GetField(x, y) != EMPTY){
                                seenTiles = true;
                                line = -1;
                                break;
                            }
                            if(seenTiles)
                                line=y;
                        }
                    }
                    if(line!=-1){
                        restEmpty = true;
                        for (y = line + 1; y < Y_tiles(); y++) {
                            for (x = 0; x < X_tiles(); x++) {
                                if (GetField(x, y) != EMPTY) {
                                    restEmpty = false;
                                    break;
                                }
                            }
                            if(!restEmpty)
                                break;
                        }
                    }
                    if(restEmpty)
                        line = -1;

                    if(line != -1){
                        if(Terminate)
                            pauseDemo = 0;
                        // In the row branch `x` holds the row and `y` the column. A gap in the
                        // upper half pulls the rows above it down one step, and a gap in the lower
                        // half pulls the rows below it up one step. Either way the gap moves to
                        // the nearer edge.
                        if (line < Y_tiles() / 2) {
                            for (x = line - 1; x >= 0; x--) {
                                for (y = 0; y < X_tiles(); y++) {
                                    SetField(y, x+1, GetField(y, x));
                                    if(!NoDisplay && GetField(y, x) != EMPTY){
                                        try{
                                            myCubes[(x+1) * X_tiles()+y].side2.Material.VerifyAccess();
                                            MoveTile(y, x+1, GetOrdinal(y, x), X_tiles());
					    SetFieldOrdinal(y, x+1, GetOrdinal(y, x));
                                        }
                                        catch{
                                            Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(y, x+1, GetOrdinal(y, x), X_tiles())).Wait();
                                        }
                                    }
                                    SetField(y, x, EMPTY);
                                }
                                // Stops after row 0 has been copied down, which leaves row 0
                                // empty.
                                if (x == 0) {
                                    break;
                                }
                            }
                            return_value = true;
                        } else {
                            for (x = line + 1; x < Y_tiles(); x++){
                                for (y = 0; y < X_tiles(); y++) {
                                    SetField(y, x-1, GetField(y, x));
                                    if(!NoDisplay && GetField(y, x) != EMPTY){
                                        try{
                                            myCubes[(x-1) * X_tiles()+y].side2.Material.VerifyAccess();
                                            MoveTile(y, x-1, GetOrdinal(y, x), X_tiles());
					    SetFieldOrdinal(y, x-1, GetOrdinal(y, x));
                                        }
                                        catch{
                                            Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(y, x-1, GetOrdinal(y, x), X_tiles())).Wait();
                                        }
                                    }
                                    SetField(y, x, EMPTY);
                                }
                            }
                            return_value = true;
                        }
                        // Records the row index with kind `VATTRACT`, together with the ordinals
                        // read after the shift.
                        Move move = new Move(0, line, 0, 0, VATTRACT, GetOrdinal(0,line),GetOrdinal(0,0));
                        _undo.append(move);
                    }
                }
                else if(line!=-1){
                    if(Terminate)
                        pauseDemo = 0;
                    // Column gaps follow the same rule. Example with 14 columns and column 3
                    // empty: 3 < 7, so columns 2, 1 and 0 each move right one step and column 0
                    // becomes empty.
                    if(line < X_tiles() / 2){
                        for (x = line - 1; x >= 0; x--) {
                            for (y = 0; y < Y_tiles(); y++) {
                                SetField(x+1, y, GetField(x, y));
                                if(!NoDisplay && GetField(x, y) != EMPTY){
                                    try{
                                        myCubes[y * X_tiles() + x + 1].side2.Material.VerifyAccess();
                                        MoveTile(x+1, y, GetOrdinal(x,y), X_tiles());
					SetFieldOrdinal(x+1, y, GetOrdinal(x, y));
                                    }
                                    catch{
                                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(x+1, y, GetOrdinal(x,y), X_tiles())).Wait();
                                    }
                                }
                                SetField(x, y, EMPTY);
                            }
                            if (x == 0) {
                                break;
                            }
                        }
                        return_value = true;
                    }
                    else{
                        for (x = line + 1; x < X_tiles(); x++) {
                            for (y = 0; y < Y_tiles(); y++) {
                                SetField(x-1, y, GetField(x, y));
                                if(!NoDisplay && GetField(x, y) != EMPTY){
                                    try{
                                        myCubes[y * X_tiles() + x - 1].side2.Material.VerifyAccess();
                                        MoveTile(x-1, y, GetOrdinal(x,y), X_tiles());
					SetFieldOrdinal(x-1, y, GetOrdinal(x, y));
                                    }
                                    catch{
                                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTile2), new MoveStr(x-1, y, GetOrdinal(x,y), X_tiles())).Wait();
                                    }
                                }
                                SetField(x, y, EMPTY);
                            }
                        }
                        return_value = true;
                    }
                    // Records the column index with kind `HATTRACT`.
                    Move move = new Move(line, 0, 0, 0, HATTRACT, GetOrdinal(line, 0),GetOrdinal(0,0));
                    _undo.append(move);
                }
            }while (return_value);

        }

        public int GetTimeForGame(){
            return Starttime;
        }

        /// <summary>
        /// Counts the non-empty cells by scanning the whole grid.
        /// </summary>
        public int TilesLeft(){
            int k = 0;
            for (int i = 0; i < X_tiles(); i++){
                for (int j = 0; j < Y_tiles(); j++){
                    if (GetField(i, j) != EMPTY){
                        k++;
                    }
                }
            }
            return k;
        }

        /// <summary>
        /// Sets all four link points to -2, which marks each point as unused.
        /// </summary>
        private void ClearLinkPath(Link plnk){
            for (int i = 0; i < 4; i++){
                plnk.linkPath[i].x = -2;
                plnk.linkPath[i].y = -2;
            }
        }

        /// <summary>
        /// Searches for a removable pair in reading order. For each tile it tries every later cell
        /// with the same value and returns true at the first pair that `FindPath` can connect,
        /// leaving that pair and its path in `plnk`. If a tile has no connectable partner, the path
        /// is cleared before the next tile is tried.
        /// </summary>
        private bool GetHint_S(Link plnk){
            plnk.x1 = -1;
            plnk.x2 = -1;
            plnk.y1 = -1;
            plnk.y2 = -1;
            for (int row = 0; row < Y_tiles(); row++){
                for (int col = 0; col < X_tiles(); col++){
                    if (GetField(col, row) != EMPTY){
                        int tile = GetField(col, row);
                        for (int row2 = row; row2 < Y_tiles(); row2++){
                            for (int col2 = (row2 != row) ? 0 : (col + 1); col2 < X_tiles(); col2++){
                                if ((row2 == row && col2 > col || row2 != row) && GetField(col2, row2) == tile)
                                {
                                    plnk.x1 = col;
                                    plnk.y1 = row;
                                    plnk.x2 = col2;
                                    plnk.y2 = row2;
                                    plnk.tile = tile;
                                    if (FindPath(plnk)){
                                        return true;
                                    }
                                }
                            }
                        }
                        ClearLinkPath(plnk);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the fall rule once: it finds the adjacent pair of columns whose top tiles differ
        /// most in height and, when the difference exceeds one row, moves a single tile. On ties
        /// the leftmost pair wins, because the comparison is strict.
        /// </summary>
        private void FallTile(bool NoDisplay, bool Demo){
            // topRow[x] is the row of the topmost tile in column x, or Y_tiles() for an empty
            // column.
            int[] topRow = new int[X_tiles()];
            int j = 0,
                from_y, to_y, to_x, from_x, height;
            for (from_x = 0; from_x < X_tiles(); from_x++) {
                topRow[from_x] = 0;
            }
            for (from_x = 0; from_x < X_tiles(); from_x++) {
                topRow[from_x] = Y_tiles();
                for (from_y = 0; from_y < Y_tiles(); from_y++) {
                    if (GetField(from_x, from_y) != EMPTY) {
                        topRow[from_x] = from_y;
                        break;
                    }
                }
            }
            height = 0;
            for (from_x = 0; from_x < X_tiles() - 1; from_x++) {
                if (Math.Abs(topRow[from_x] - topRow[from_x + 1]) > Math.Abs(height)) {
                    height = topRow[from_x] - topRow[from_x + 1];
                    j = from_x;
                }
            }
            // A difference of one row is left alone. Otherwise the top tile of the taller column
            // slides onto the cell just above the shorter neighbour's top. Example with 6 rows:
            // topRow = {6, 3} gives height 3, and the tile at (1,3) moves to (0,5). Only one tile
            // moves per call.
            if (Math.Abs(height) > 1){
                // A positive `height` means column j+1 is taller (its top row is smaller), so the
                // tile moves from j+1 to j. A negative `height` moves a tile from j to j+1.
                if (height > 0) {
                    from_x = j + 1;
                    to_x = j;
                    from_y = topRow[from_x];
                    to_y = topRow[j] - 1;
                } else {
                    from_x = j;
                    from_y = topRow[from_x];
                    to_x = j + 1;
                    to_y = topRow[to_x] - 1;
                }
                SetField(to_x, to_y, GetField(from_x, from_y));
                if (!NoDisplay && GetField(from_x, from_y) != EMPTY){
                    try{
                        myCubes[from_y * X_tiles() + from_x].side2.Material.VerifyAccess();
                        // Animation is only set up on the owning thread, and `pauseDemo` is set to
                        // 1 on that path.
                        pauseDemo = 1;
                        MoveTileGreen(to_x, to_y, GetOrdinal(from_x, from_y), X_tiles());
			SetFieldOrdinal(to_x, to_y, GetOrdinal(from_x, from_y));
                    }
                    catch{
                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new moveDelegate(MoveTileGreen2), new MoveStr(to_x, to_y, GetOrdinal(from_x, from_y), X_tiles())).Wait();
                    }
                }
                SetField(from_x, from_y, EMPTY);

                // Records the source and destination cells with kind `FROMTO`.
                Move move = new Move(from_x, from_y, to_x, to_y, FROMTO, GetOrdinal(from_x, from_y), GetOrdinal(to_x, to_y));
                _undo.append(move);
            }
        }


        /// <summary>
        /// Looks for a link of up to three straight segments between (x1,y1) and (x2,y2). A
        /// straight or single-corner link is tried first. Otherwise it walks from the start in each
        /// direction across empty cells and tries a simple link from every cell it reaches, which
        /// adds a second corner. On success `linkPath` holds the corner points in order and `x1`
        /// and `y1` are restored to the start.
        /// </summary>
        private bool FindPath(Link plnk){
            // With the pairs taken from dx and dy, p walks up (0,-1), right (1,0), down (0,1),
            // left (-1,0).
            int[] dy = new int[] { -1, 0, 1, 0 };
            int[] dx = new int[] { 0, 1, 0, -1 };
            ClearLinkPath(plnk);
            if (FindSimplePath(plnk))
            {
                return true;
            }

            int p, x = plnk.x1, y = plnk.y1;
            for(p=0; p<4; p++){
                plnk.x1 = x + dx[p];
                plnk.y1 = y + dy[p];
                // The walk may go one cell past each board edge (-1 to `X_tiles()` and -1 to
                // `Y_tiles()`), so links can run around the outside of the tiles.
                while (GetField(plnk.x1, plnk.y1) == EMPTY && plnk.x1 >= -1 && plnk.x1 <= X_tiles() && plnk.y1 >= -1 && plnk.y1 <= Y_tiles())
                {
                    if (FindSimplePath(plnk)){
                        // The simple path found from the walked cell takes entries 0 to 2.
                        // Shifting every entry up by one leaves room to put the original start at
                        // entry 0.
                        for (int j2 = 3; j2 > 0; j2--) {
                            plnk.linkPath[j2] = plnk.linkPath[j2 - 1];
                        }
                        plnk.linkPath[0].x = x;
                        plnk.linkPath[0].y = y;
                        plnk.x1 = x;
                        plnk.y1 = y;
                        return true;
                    }
                    plnk.x1 += dx[p];
                    plnk.y1 += dy[p];
                }
            }

            // The walk has moved `x1` and `y1`. On failure they are left at the walk's last
            // position and the path is cleared.
            ClearLinkPath(plnk);
            return false;
        }

        public int GetDelay(){
            return _delay;
        }

        /// <summary>
        /// Fills `linkPath` with a straight link (2 points) or a link with one corner (3 points).
        /// Corner (x2,y1) is tried before corner (x1,y2), and the corner cell itself must be empty
        /// because `CanMakePath` checks only the cells between its endpoints.
        /// </summary>
        private bool FindSimplePath(Link lnk){
            bool found = false;
            if (CanMakePath(lnk.x1, lnk.y1, lnk.x2, lnk.y2))
            {
                lnk.linkPath[0].x = lnk.x1;
                lnk.linkPath[0].y = lnk.y1;
                lnk.linkPath[1].x = lnk.x2;
                lnk.linkPath[1].y = lnk.y2;
                found = true;
            }
            else if (lnk.x1 != lnk.x2 && lnk.y1 != lnk.y2)
            {
                if (GetField(lnk.x2, lnk.y1) == EMPTY && CanMakePath(lnk.x1, lnk.y1, lnk.x2, lnk.y1) && CanMakePath(lnk.x2, lnk.y1, lnk.x2, lnk.y2))
                {
                    lnk.linkPath[0].x = lnk.x1;
                    lnk.linkPath[0].y = lnk.y1;
                    lnk.linkPath[1].x = lnk.x2;
                    lnk.linkPath[1].y = lnk.y1;
                    lnk.linkPath[2].x = lnk.x2;
                    lnk.linkPath[2].y = lnk.y2;
                    found = true;
                }
                else if (GetField(lnk.x1, lnk.y2) == EMPTY && CanMakePath(lnk.x1, lnk.y1, lnk.x1, lnk.y2) && CanMakePath(lnk.x1, lnk.y2, lnk.x2, lnk.y2))
                {
                    lnk.linkPath[0].x = lnk.x1;
                    lnk.linkPath[0].y = lnk.y1;
                    lnk.linkPath[1].x = lnk.x1;
                    lnk.linkPath[1].y = lnk.y2;
                    lnk.linkPath[2].x = lnk.x2;
                    lnk.linkPath[2].y = lnk.y2;
                    found = true;
                }
            }
            return found;
        }

        public void SetGravityFlag(bool b){
            this.gravity_flag = b;
        }

        public void SetFallFlag(bool b){
            this.fall_flag = b;
        }

        public void SetAttractFlag(bool b){
            this.attract_flag = b;
        }

        private void SetShuffle(int newvalue){
            _shuffle = newvalue;
        }

        public void SetDelay(int newvalue){
            _delay = newvalue;
        }

        /// <summary>
        /// Returns true when every cell strictly between two points on one row or one column is
        /// empty. The endpoints are not checked, and adjacent cells always pass. Example: (2,5) to
        /// (2,1) checks rows 2, 3 and 4. Points that share neither row nor column return false.
        /// </summary>
        private bool CanMakePath(int x1, int y1, int x2, int y2){
            int i;
            if (x1 == x2){
                i = Math.Min(y1, y2) + 1;
                for (; i < Math.Max(y1, y2); i++){
                    if (GetField(x1, i) != EMPTY){
                        return false;
                    }
                }
                return true;
            }
            if (y1 == y2){
                i = Math.Min(x1, x2) + 1;
                for (; i < Math.Max(x1, x2); i++){
                    if (GetField(i, y1) != EMPTY){
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resizes and restarts the board. The cursor is centred using the dimensions in effect on
        /// entry. The method returns early when the size is unchanged, a board exists and no tile
        /// change is pending. Otherwise it reallocates and clears the grid only when the geometry
        /// changes and no tile change is pending, then starts a new game.
        /// </summary>
        public void SetSize(int x, int y, bool ChangeGeometry){
            DisCurs.x = _x_tiles>>1;
            DisCurs.y = _y_tiles>>1;
            if ((x == X_tiles()) && (y == Y_tiles()) && (field != null) && !ChangeTile){
                return;
            }

            if(ChangeGeometry){
	        if( !ChangeTile ){
                    field = new BdPos[x * y];	// Allocate the board array.
                    _x_tiles = x;
                    _y_tiles = y;
                    for (int i = 0; i < x; i++){
                        for (int j = 0; j < y; j++){
                            SetField(i, j, EMPTY);
                            SetMark(i, j, 0);
                        }
                    }
                }
            }

            if(ChangeTile)
                ChangeTile = false;

            NewGame();

            LoadGame = false; // from same time it is toggled off.

            EnableMenu();
        }

	/// <summary>
	/// Writes the game as little-endian 32-bit ints in this order: stamp 301, cell count, marker 2
	/// and five ints per cell, marker 3 and the undo moves, marker 4 and the redo moves, marker 25
	/// and the start time, marker 26 and twelve option values with flags as 1 or 0, and marker 7
	/// and the tile set. `LoadBoard` reads the same markers in the same order.
	/// </summary>
	public void SaveBoard(BinaryWriter bw){
		EndPause();		// so that each cube's own depth is written
		int tmp = 301;		// stamp for file compatibility since first version

		bw.Write( tmp );
		int lnth = X_tiles()*Y_tiles();

		bw.Write( lnth );

		tmp = 2;
		bw.Write(tmp);		// marker before field member

		for( int i=0;i<lnth;i++){
			bw.Write( field[i].t );
			bw.Write( field[i].tileOrdinal );
			bw.Write( myCubes[i].tile );
			bw.Write( myCubes[i].placement );
            // Depth is stored as the integer part of the cube transform's Z offset.
            bw.Write((int)myCubes[i].group.Transform.Value.OffsetZ);
		}

		tmp = 3;
		bw.Write(tmp);			// marker before undo member
		tmp = _undo.count();
		bw.Write( tmp );
		// Each undo entry read with `take` is put back with `insert` at the same index before the
		// next one, and seven ints are written per move.
		for ( int i=0;i<_undo.count();i++){
			Move move = _undo.take(i);
			_undo.insert(i, move);
			bw.Write( move.x1 );
			bw.Write( move.x2 );
			bw.Write( move.y1 );
			bw.Write( move.y2 );
			bw.Write( move.tile );
			bw.Write( move.ord1 );
			bw.Write( move.ord2 );
		}
	
		tmp = 4;
		bw.Write(tmp);			// marker before redo member

		tmp = _redo.count();
		bw.Write( tmp );
		for ( int i=0;i<_redo.count();i++){
			Move move = _redo.take(i);
			_redo.insert(i, move);
			bw.Write( move.x1 );
			bw.Write( move.x2 );
			bw.Write( move.y1 );
			bw.Write( move.y2 );
			bw.Write( move.tile );
			bw.Write( move.ord1 );
			bw.Write( move.ord2 );
		}

		tmp = 25;
		bw.Write(tmp);			// tells Starttime is following
		bw.Write(Starttime);

		tmp = 26;
		bw.Write(tmp);			// tells following are saved options

		tmp = Settings.Default.size;
		bw.Write(tmp);
		tmp = Settings.Default.speed;
		bw.Write(tmp);
		tmp = Settings.Default.level;
		bw.Write(tmp);
		tmp = Settings.Default.unsovableGame ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.mouseKeyboard ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.suppress3D ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.animatedLinks ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.suppressBeep ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.backGround;
		bw.Write(tmp);
		tmp = Settings.Default.gameMode;
		bw.Write(tmp);
		tmp = Settings.Default.CheatMode ? 1 : 0;
		bw.Write(tmp);
		tmp = Settings.Default.DemoUsed ? 1 : 0;
		bw.Write(tmp);

		tmp = 7;			// tells tileset member is next
		bw.Write(tmp);
		tmp = Settings.Default.tileSet;
		bw.Write(tmp);
	}

	/// <summary>
	/// Restores a game written by `SaveBoard` or by the older layout stamped 201. It returns 0 on
	/// success and 2 when the stream is empty, the stamp is unknown or a section marker is wrong.
	/// `LoadGame` is set to true while the board is rebuilt and reset to false at the end of a
	/// successful load.
	/// </summary>
	public int LoadBoard(BinaryReader br){
		int tmp;
		bool fileFormatIsOld = false;

		int oldSize = X_tiles()*Y_tiles();

		EndPause();		// while the saved depths still belong to this board
		Terminate = false;      // After loading game, this must be changed anyway

		ClearMark();
		if( br.BaseStream.Position != br.BaseStream.Length )
			tmp = br.ReadInt32();	// stamp for file compatibility since first version
		else
			return 2;

		if( tmp != 301 && tmp != 201 ){
			return 2;
		}
		if( tmp == 201 ){	// compatibility for old file version
			fileFormatIsOld = true;
		}

		int tmp2 = br.ReadInt32();

		LoadGame = true;	// to escape from unnecessary action
		int kind;
		Move move;

		int tmp_x_tiles=0;
		int tmp_y_tiles = 0;

		// The cell count selects the board dimensions. A count not listed leaves both dimensions
		// at 0 and calls no size handler.
		switch( tmp2 ){
			case ( 84):				// tmp*6*14 == (tile_max == tmp2)
				tmp_y_tiles = 6;
				tmp_x_tiles = 14;
				break;
			case (144):
			   	tmp_y_tiles = 8;
				tmp_x_tiles = 18;
				break;
			case (288):
			   	tmp_y_tiles = 12;
				tmp_x_tiles = 24;
				break;
			case (364):
			   	tmp_y_tiles = 14;
				tmp_x_tiles = 26;
				break;
			case (480):
			   	tmp_y_tiles = 16;
				tmp_x_tiles = 30;
				break;
		}
		_x_tiles = tmp_x_tiles;
		_y_tiles = tmp_y_tiles;
		// Runs the menu handler for the matching size after `_x_tiles` and `_y_tiles` have been
		// set.
		switch( tmp2 ){
			case ( 84):				// tmp*6*14 == (tile_max == tmp2)
				X6ToolStripMenuItem_Click(null, null);
				break;
			case (144):
				X8ToolStripMenuItem_Click(null, null);
				break;
			case (288):
				X12ToolStripMenuItem_Click(null, null);
				break;
			case (364):
				X14ToolStripMenuItem_Click(null, null);
				break;
			case (480):
				X16ToolStripMenuItem_Click(null, null);
				break;

		}

		DisCurs.x = _x_tiles>>1;
		DisCurs.y = _y_tiles>>1;
		this.MoveDisCurs( DisCurs.x,  DisCurs.y, X_tiles() );

		// The saved tile kinds, placements and depths go into the `loaded...` arrays for use when
		// the cubes are rebuilt. Only `field` is filled directly.
		field = new BdPos[tmp2];
		loadedTileForCubes = new int[tmp2];	// to save and restore tile (what kind of the tiles are)
		loadedPlacementForCubes = new int[tmp2];// ditto
		loadedZorderForCubes = new int[tmp2];	// ditto

		tmp = br.ReadInt32();	// marker for field member
		if( tmp != 2 )
			return 2;

		for( int i=0;i<tmp2;i++){
			field[i].t = br.ReadInt32();
			field[i].tileOrdinal = br.ReadInt32();
			loadedTileForCubes[i] = br.ReadInt32();
			loadedPlacementForCubes[i] = br.ReadInt32();
			loadedZorderForCubes[i] = br.ReadInt32();
			if(loadedZorderForCubes[i] == 15) // This must be caused by my mistake. 
						  // Tile which has 10 in ZOrder should be detected[(15/5)%3 == 0]
				loadedZorderForCubes[i] = TOONEAR; // This causes to show error when loading the game though
			                                  // you can continue with good result.
			field[i].m = 0;
		}
		// Undo and redo are emptied before the saved lists are appended, so a load never mixes
		// them with the previous game.
		ClearUndoRedo();

		tmp = br.ReadInt32();	// marker for Undo member
		if( tmp != 3 )
			return 2;
		tmp = br.ReadInt32();
		// Each saved move is seven ints, the same count `SaveBoard` writes per move.
		for( ;tmp >0; tmp--){
			int sx, sy, dy, order1, order2, Tile;
			Tile = br.ReadInt32();
			sy = br.ReadInt32();
			sx = br.ReadInt32();
			dy = br.ReadInt32();
			kind = br.ReadInt32();
			order1 = br.ReadInt32();
			order2 = br.ReadInt32();
			move = new Move(Tile, sx, sy, dy, kind, order1, order2);
			_undo.append(move);
		}

		tmp = br.ReadInt32();	// marker for Redo member
		if( tmp != 4 )
			return 2;

		tmp = br.ReadInt32();
		for( ;tmp >0; tmp--){
			int sx, sy, dy, order1, order2, Tile;
			Tile = br.ReadInt32();
			sy = br.ReadInt32();
			sx = br.ReadInt32();
			dy = br.ReadInt32();
			kind = br.ReadInt32();
			order1 = br.ReadInt32();
			order2 = br.ReadInt32();
			move = new Move(Tile, sx, sy, dy, kind, order1, order2);
			_redo.append(move);
		}

		EnableMenu();	// Some kind of field must be recognized before being performed.
		status2Txt = null;
	
		tmp = br.ReadInt32();	// marker for Starttime
		if( tmp != 25 )
			return 2;
		Starttime = br.ReadInt32();

		tmp = br.ReadInt32();	// marker for saved options
		if( tmp != 26 )
			return 2;
		// The option values are read in the order `SaveBoard` writes them. Each flag is true only
		// when the stored value is exactly 1, and its menu check mark is updated as well.
		Settings.Default.size = br.ReadInt32();
		Settings.Default.speed = br.ReadInt32();
		Settings.Default.level = br.ReadInt32();

		tmp = br.ReadInt32();
		if( tmp == 1 ){
			Settings.Default.unsovableGame = true;
			this.disallowUnsolvableGamesToolStripMenuItem.IsChecked = true;
		} else {
			Settings.Default.unsovableGame = false;
			this.disallowUnsolvableGamesToolStripMenuItem.IsChecked = false;
		}

		tmp = br.ReadInt32();
		if( tmp == 1 ){
			Settings.Default.mouseKeyboard = true;
			this.activateMouseKeyboardToolStripMenuItem.IsChecked = true;
		} else {
			Settings.Default.mouseKeyboard = false;
			this.activateMouseKeyboardToolStripMenuItem.IsChecked = false;
		}

		tmp = br.ReadInt32();
		if( tmp == 1 ){
			Settings.Default.suppress3D = true;
			this.suppress3DDisplayToolStripMenuItem.IsChecked = true;
		} else {
			Settings.Default.suppress3D = false;
			this.suppress3DDisplayToolStripMenuItem.IsChecked = false;
		}

		tmp = br.ReadInt32();
		if( tmp == 1 ){
			Settings.Default.animatedLinks = true;
			this.animatedLinksToolStripMenuItem.IsChecked = true;
			this.SetAnimButton(true);
		} else {
			Settings.Default.animatedLinks = false;
			this.animatedLinksToolStripMenuItem.IsChecked = false;
			this.SetAnimButton(false);
		}

		tmp = br.ReadInt32();
		if( tmp == 1 ){
			Settings.Default.suppressBeep = true;
			this.suppressbeepToolStripMenuItem.IsChecked = true;
		} else {
			Settings.Default.suppressBeep = false;
			this.suppressbeepToolStripMenuItem.IsChecked = false;
		}

		// The 201 layout has a value in the background slot that is read and discarded, so the
		// saved background is applied only for stamp 301.
		if( fileFormatIsOld ){
			tmp = br.ReadInt32();
		} else {
			Settings.Default.backGround = br.ReadInt32();
		}
		Settings.Default.gameMode = br.ReadInt32();

		UpdateWindowText();

		tmp = br.ReadInt32();
		Settings.Default.CheatMode = tmp == 1;

		tmp = br.ReadInt32();
		Settings.Default.DemoUsed = tmp == 1;

		// Files that end before the tile set member keep the current tile set.
		if( br.BaseStream.Position != br.BaseStream.Length ){
			tmp = br.ReadInt32();	// marker for tileset member
			if( tmp != 7 )
				return 2;
			Settings.Default.tileSet = br.ReadInt32();
		}

		// The loaded options are persisted before the board is rebuilt from the saved cell count
		// and the previous size.
		Settings.Default.Save();
		this.CheckMenuItem();

		mark_x = mark_y = -1;		// UpdateField() uses these
 		
		LoadBoard( tmp2, oldSize );
		MenuItem_Click( TileSetItems()[Settings.Default.tileSet], null );	// checks and draws the loaded tile set
		
		LoadGame = false;

		return 0;
	}

	/// <summary>
	/// Writes `buf` as four little-endian bytes. Example: 0x01020304 is written as 04 03 02 01.
	/// </summary>
	private void WriteInt(System.IO.FileStream fs, int buf){
		byte[] b = new byte[4];

		unchecked{
			b[0] = (byte)(buf & 0xff);
			b[1] = (byte)((buf >> 8) & 0xff);
			b[2] = (byte)((buf >> 16) & 0xff);
			b[3] = (byte)((buf >> 24) & 0xff);
		}

		fs.Write(b,0,4);
	}
	/// <summary>
	/// Rebuilds an int from four little-endian bytes, the reverse of `WriteInt`.
	/// </summary>
	private int ReadInt(System.IO.FileStream fs){
		byte[] b = new byte[4];
		fs.Read(b, 0, 4);
		return (b[3]&0xff)<<24 | (b[2]&0xff)<<16 | (b[1]&0xff) << 8 | (b[0]&0xff);
	}
	/// <summary>
	/// Writes the low 16 bits of `buf` as two little-endian bytes.
	/// </summary>
	private void WriteWord(System.IO.FileStream fs, int buf){
		byte[] b = new byte[2];

		unchecked{
			b[0] = (byte)(buf & 0xff);
			b[1] = (byte)((buf >> 8) & 0xff);
		}

		fs.Write(b,0,2);
	}
	/// <summary>
	/// Writes each character as one 16-bit little-endian unit. No length or terminator is written.
	/// </summary>
	private void WriteString(System.IO.FileStream fs, string str){
		int length =str.Length;

		for(int i=0; i<length; i++){
			WriteWord(fs, str[i]);
		}
	}

        /// <summary>
        /// Converts a cube placement to grid coordinates. Example with 14 columns: placement 31 is
        /// column 3, row 2. Hint marks are cleared, and only coordinates inside the board are
        /// passed to `Marked`.
        /// </summary>
        public void LeftMouseClicked(int Placement){
            int col = Placement % X_tiles();
            int row = Placement / X_tiles();

	    ClearMark(-2);
            if (col >= 0 && col < X_tiles() && row >= 0 && row < Y_tiles()){
                Marked(col,row);
            }
        }

	/// <summary>
	/// Highlights every cell that holds the same tile value as the clicked cell. A click on an
	/// empty cell reports an error and only clears the marks.
	/// </summary>
	public void RightMouseClicked(int Placement){
            int x = Placement % X_tiles();
            int y = Placement / X_tiles();
            int tile = GetField(x, y);

            if(tile==EMPTY){
		MarkError();
                ClearMark(-2);
                return;
            }
            ClearMark(-2);
            // Drops the current selection and resets its marker before the highlights are drawn.
            if(mark_x != -1 && mark_y != -1){
                int markX = mark_x;
                int markY = mark_y;
                mark_x = -1;
                mark_y = -1;
                firstMarker = ResetSquareMarker(firstMarker, markY * X_tiles() + markX);
            }
            for(int col=0; col<X_tiles(); col++){
                for(int row=0; row<Y_tiles(); row++){
                    if(tile == GetField(col,row)){
                        SetMark(col, row, -2);
                        SetSquareMarker(255,255,0,0, (row * X_tiles() + col));
                    } else {
                        if( tile == -2){
                            SetMark(col, row, 0);
                        }
                    }
                }
            }
        }
}
}
