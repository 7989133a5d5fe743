/*
 * Poker hand combinations as bit flags; each member uses a distinct bit, so several can be
 * combined with bitwise OR.
 */
using System;

namespace Profile {
    [Flags]
    public enum CardCombinations {
		None = 0,
		AnyTwoPairs = (1 << 0),
		AnyThreeOfKind = (1 << 1),
		AnyStraight = (1 << 2),
		AnyFlush = (1 << 3),
		AnyFullHouse = (1 << 4),
		AnyFourOfaKind = (1 << 5),
		AnyStraightFlush = (1 << 6),
		AnyRoyalStraight = (1 << 7),
		AnyRoyalFlush = (1 << 8),
	}
}
