/*
 * Names the four seat tags twice: once as an array in seat order, where index 0 is "Seat_1", and
 * again as separate static fields.
 */
using UnityEngine;

public class TagName 
{
    public static string[] TagNameBySeatList = new string[] { "Seat_1", "Seat_2", "Seat_3", "Seat_4" };
    public static string Seat_1 = "Seat_1";
    public static string Seat_2 = "Seat_2";
    public static string Seat_3 = "Seat_3";
    public static string Seat_4 = "Seat_4";

}
