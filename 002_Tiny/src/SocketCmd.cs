/*
 * Holds socket command codes as public static ints; only CMD_LOGIN.
 */
using UnityEngine;

public class SocketCmd {

    public static int CMD_LOGIN = 1001;
}
