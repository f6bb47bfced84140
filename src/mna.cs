/// <summary>
/// Static board tables indexed by cell 0 to 24. Moves[i] lists the cells a piece on cell i may
/// slide to. Capture holds {origin, captured, destination} jumps: a tiger on the origin takes a
/// goat on the middle cell when the destination is empty. gameState.getLegalActions and AI.evaluate
/// both read these tables. Capture entries are handed out as shared array references, so they must
/// never be modified.
/// </summary>
public class mna
{
    public static int[][] Moves = new int[][]
   {
        /*0*/   new int[] {1,5,6},
        /*1*/   new int[] {0,6,2},
        /*2*/   new int[] {1,3,6,8,7},
        /*3*/   new int[] {2,8,4},
        /*4*/   new int[] {3,8,9},
        /*5*/   new int[] {0,10,6},
        /*6*/   new int[] {0,1,5,2,7,11,10,12},
        /*7*/   new int[] {6,2,12,8},
        /*8*/   new int[] {3,2,4,7,9,12,13,14},
        /*9*/   new int[] {8,4,14},
        /*10*/  new int[] {5,15,6,11,16},
        /*11*/  new int[] {10,6,16,12},
        /*12*/  new int[] {6,7,8,11,13,16,17,18},
        /*13*/  new int[] {8,12,18,14},
        /*14*/  new int[] {8,9,13,19,18},
        /*15*/  new int[] {10,16,20},
        /*16*/  new int[] {15,11,10,12,17,22,21,20},
        /*17*/  new int[] {12,18,16,22},
        /*18*/  new int[] {12,13,14,17,19,22,23,24},
        /*19*/  new int[] {14,18,24},
        /*20*/  new int[] {15,21,16},
        /*21*/  new int[] {20,16,22},
        /*22*/  new int[] {21,17,16,18,23},
        /*23*/  new int[] {22,18,24},
        /*24*/  new int[] {23,19,18}
   };

    // First is origin, second is capture , third is to
    public static int[][] Capture = new int[][]
    {
        /*0*/   new int[] {0,1,2},new int[] {0,6,12},new int[] {0,5,10},
        /*1*/   new int[] {1,2,3},new int[] {1,6,11},
        /*2*/   new int[] {2,1,0},new int[] {2,3,4},new int[] {2,8,14},new int[] {2,6,10},new int[] {2,7,12},
        /*3*/   new int[] {3,2,1},new int[] {3,8,13},
        /*4*/   new int[] {4,3,2},new int[] {4,9,14},new int[] {4,8,12},
        /*5*/   new int[] {5,6,7},new int[] {5,10,15},
        /*6*/   new int[] {6,7,8},new int[] {6,12,18},new int[] {6,11,16},
        /*7*/   new int[] {7,12,17},new int[] {7,6,5},new int[] {7,8,9},
        /*8*/   new int[] {8,12,16},new int[] {8,7,6},new int[] {8,13,18},
        /*9*/   new int[] {9,14,19},new int[] {9,8,7},
        /*10*/  new int[] {10,15,20},new int[] {10,11,12},new int[] {10,6,2},new int[] {10,16,22},new int[] {10,5,0},
        /*11*/  new int[] {11,6,1},new int[] {11,16,21},new int[] {11,12,13},
        /*12*/  new int[] {12,8,4},new int[] {12,6,0},new int[] {12,18,24},new int[] {12,16,20},new int[] {12,7,2},
                new int[] {12,13,14},new int[] {12,11,10},new int[] {12,17,22},
        /*13*/  new int[] {13,8,3},new int[] {13,12,11},new int[] {13,18,23},
        /*14*/  new int[] {14,9,4},new int[] {14,19,24},new int[] {14,13,12},new int[] {14,8,2},new int[] {14,18,22},
        /*15*/  new int[] {15,16,17},new int[] {15,10,5},
        /*16*/  new int[] {16,12,8},new int[] {16,11,6},new int[] {16,17,18},
        /*17*/  new int[] {17,12,7},new int[] {17,16,15},new int[] {17,18,19},
        /*18*/  new int[] {18,12,6},new int[] {18,13,8},new int[] {18,17,16},
        /*19*/  new int[] {19,14,9},new int[] {19,18,17},
        /*20*/  new int[] {20,15,10},new int[] {20,21,22},new int[] {20,16,12},
        /*21*/  new int[] {21,22,23},new int[] {21,16,11},
        /*22*/  new int[] {22,16,10},new int[] {22,18,14},new int[] {22,23,24},new int[] {22,17,12},new int[] {22,21,20},
        /*23*/  new int[] {23,18,13},new int[] {23,22,21},
        /*24*/  new int[] {24,23,22},new int[] {24,19,14},new int[] {24,18,12}
    };
}
