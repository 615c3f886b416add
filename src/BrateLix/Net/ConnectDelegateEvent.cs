/*
 * Lists socket connection outcomes and declares the callback that reports a socket number, one
 * outcome and an int error code.
 */
namespace BrateLix.Net
{
    public enum NETWOKR_CONNECT_STATE
    {
        CONNECT_SUCCESS,
        CONNECT_FAILED,
        CONNECT_HTTP_FAILED,
        DISCONNECT,
        CONNECT_CLOSE
    }

    // 网络连接状况委托事件
    public delegate void ConnectDelegateEvent(int socketSN, NETWOKR_CONNECT_STATE state, int errorCode);

    }
