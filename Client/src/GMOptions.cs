/*
 * Flag enum of distinct bits, so members combine, for example GameMaster|Superman = 5.
 */
using System;

[Flags]
public enum GMOptions : byte
{
	None = 0,
	GameMaster = 1,
	Observer = 2,
	Superman = 4,
	Batman = 8,
    Batman2 = 16
}
