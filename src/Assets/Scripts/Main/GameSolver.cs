/*
 * Precomputes the best next push and the pushes left for every arrangement of nine tiles, by a
 * breadth-first search outward from the solved board. FromTiles ranks each arrangement to a unique
 * index below 9!, and ToTiles reverses that. The constructor checks this round trip, marks the
 * solved board, then grows the table level by level by applying the reverse of each push. Solve
 * then only copies the controller's place table and reads one byte.
 */
using System;

// パズルを解く道具
public class GameSolver
{
	/// <summary>
	/// 9! = 362880, one entry per arrangement of the nine tile ids.
	/// </summary>
	private readonly int itsTableSize = 9 * 8 * 7 * 6 * 5 * 4 * 3 * 2;	// theTilesの値をFromTiles()で変換した値の取り得る範囲
	/// <summary>
	/// For example 19 means 3 pushes left, starting with button 2 (19 &gt;&gt; 2 = 4, 19 &amp; 3 =
	/// 3). 0 means not reached, and 4 marks the solved board.
	/// </summary>
	private byte[] itsTable;					// 配置ごとに ( 手数 + 1 ) * 4 + ( 押すボタン位置 + 1 ) が入る
	private Action<string> itsMsgSignal;		// 進行状況を知らせるメッセージのコールバック

	public GameSolver( Action<string> theMsgSignal )
	{
		itsMsgSignal = theMsgSignal;
		MakeTable();
	}

	private void MakeTable()
	{
		var SmallTiles = new int[9];
		var LargeTiles = new int[9];

		itsMsgSignal( "MakeTable Start. " );

		// パズルの解き方を求める
		itsTable = new byte[itsTableSize];
		{
			int theCount;
			int theNew;

			for( int theTable = 0 ; theTable < itsTableSize ; theTable++ )
			{
				// A new byte array is already zero. The real work of this loop is the round-trip
				// check, which stops at the first mismatch.
				itsTable[theTable] = 0;

				// テーブルとタイル配置の相互変換チェック
				ToTiles( theTable , SmallTiles );
				theNew = FromTiles( SmallTiles );
				if( theNew != theTable )
				{
					itsMsgSignal( "err " + theTable.ToString() + " -> " + theNew.ToString() );
					break;
				}
			}

			// クリア時のタイル配置を作る
			for( int theLoop = 0 ; theLoop < 9 ; theLoop++ ) SmallTiles[theLoop] = theLoop;

			// クリア時のタイル配置を表現するテーブル要素位置に目印を入れる
			itsTable[FromTiles( SmallTiles )] = 4;

			// パズル完成からの手数を数えながら、テーブルに手数と押すボタン位置を入れる
			for( int theLevel = 1 ; theLevel < 21 ; theLevel++ )
			{
				theCount = ( theLevel + 1 ) * 4;
				int theStat = 0;

				// 前の手数を持つテーブル要素位置の特定
				for( int theTable = 0 ; theTable < itsTableSize ; theTable++ )
				{
					if( itsTable[theTable] / 4 == theLevel )
					{
						theStat++;
						ToTiles( theTable , SmallTiles );
						for( int theLoop = 0 ; theLoop < 9 ; theLoop++ ) LargeTiles[theLoop] = SmallTiles[theLoop];

						// 1 番目の移動を調べ、未設定なら手数とボタン位置 0 を入れる
						SmallTiles[0] = LargeTiles[2];
						SmallTiles[1] = LargeTiles[0];
						SmallTiles[2] = LargeTiles[1];
						SmallTiles[3] = LargeTiles[3];
						SmallTiles[4] = LargeTiles[4];
						SmallTiles[5] = LargeTiles[5];
						SmallTiles[6] = LargeTiles[6];
						SmallTiles[7] = LargeTiles[7];
						SmallTiles[8] = LargeTiles[8];
						theNew = FromTiles( SmallTiles );
						if( itsTable[theNew] == 0 ) itsTable[theNew] = (byte)( theCount + 1 );

						// 2 番目の移動を調べ、未設定なら手数とボタン位置 1 を入れる
						SmallTiles[0] = LargeTiles[0];
						SmallTiles[1] = LargeTiles[1];
						SmallTiles[2] = LargeTiles[5];
						SmallTiles[3] = LargeTiles[2];
						SmallTiles[4] = LargeTiles[3];
						SmallTiles[5] = LargeTiles[4];
						SmallTiles[6] = LargeTiles[6];
						SmallTiles[7] = LargeTiles[7];
						SmallTiles[8] = LargeTiles[8];
						theNew = FromTiles( SmallTiles );
						if( itsTable[theNew] == 0 ) itsTable[theNew] = (byte)( theCount + 2 );

						// 3 番目の移動を調べ、未設定なら手数とボタン位置 2 を入れる
						SmallTiles[0] = LargeTiles[0];
						SmallTiles[1] = LargeTiles[1];
						SmallTiles[2] = LargeTiles[5];
						SmallTiles[3] = LargeTiles[3];
						SmallTiles[4] = LargeTiles[4];
						SmallTiles[5] = LargeTiles[8];
						SmallTiles[6] = LargeTiles[2];
						SmallTiles[7] = LargeTiles[6];
						SmallTiles[8] = LargeTiles[7];
						theNew = FromTiles( SmallTiles );
						if( itsTable[theNew] == 0 ) itsTable[theNew] = (byte)( theCount + 3 );
					}
				}
				itsMsgSignal( "Level " + theLevel.ToString() + " " + theStat.ToString() );
				if( theStat == 0 ) break;
			}
		}
		itsMsgSignal( "MakeTable End. " );
	}

	// タイルの素での配置 ( theCurrentTiles : 番号 ( [1] - [9] ) のあるタイル位置 ) からパズルを解いて、タイルを押すボタン位置と残り手数を返す
	public ( int , int ) Solve( int[] theCurrentTiles )
	{
		var theTiles = new int[9];
		for( int theIndex = 0 ; theIndex < 9 ; theIndex++ ) theTiles[theIndex] = theCurrentTiles[theIndex + 1];

		int theTable = itsTable[FromTiles( theTiles )];
		return ( ( theTable & 3 ) - 1 , ( theTable >> 2 ) - 1 );
	}

	// Get each tiles place from table index
	private void ToTiles( int theValue , int[] theTiles )
	{
		// Decodes a mixed-radix index. Entry 1 is the lowest digit in base 2 and entry i the next
		// digit in base i + 1, and each new digit is slotted among the earlier entries by raising
		// those at or above it. Entry 0 is the id left over: 36 (0 + 1 + ... + 8) minus the rest.
		theTiles[1] = theValue % 2;
		theValue /= 2;

		for( int theIndex = 2 ; theIndex < 9 ; theIndex++ )
		{
			theTiles[theIndex] = theValue % ( theIndex + 1 );
			theValue /= ( theIndex + 1 );
			for( int theLoop = theIndex - 1 ; 0 < theLoop ; theLoop-- )
			{
				if( theTiles[theIndex] <= theTiles[theLoop] ) theTiles[theLoop]++;
			}
		}

		theTiles[0] = 36;
		for( int theIndex = 1 ; theIndex < 9 ; theIndex++ ) theTiles[0] -= theTiles[theIndex];
	}

	// Get table index from each tiles place
	private int FromTiles( int[] theTiles )
	{
		// Ranks entries 8 down to 1, each digit being an entry's order among itself and the lower
		// entries, with entry 0 implied. For 0,1,...,8 this gives 362879. Lower entries are
		// decremented in place, so the caller's array is overwritten.
		int theValue = 0;
		for( int theIndex = 8 ; 1 < theIndex ; theIndex-- )
		{
			theValue += theTiles[theIndex];
			theValue *= theIndex;
			for( int theLoop = theIndex - 1 ; 0 < theLoop ; theLoop-- )
			{
				if( theTiles[theIndex] < theTiles[theLoop] ) theTiles[theLoop]--;
			}
		}
		theValue += theTiles[1];
		return theValue;
	}
}
