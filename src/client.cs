/*
 * Runs a background thread that keeps a TCP connection open to the address in Settings.mIp and
 * hands each received ASCII message to Module.mDoor.Event. Start launches the thread. Its outer
 * loop reconnects for as long as mWorking stays true, and its inner loop reads until the peer
 * closes or a read fails. Restart then closes the socket and notifies the form through Connection.
 * All state is static and is shared between the worker and any callers of Stop and Restart.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PelviRel
{
    public class Client
    {
        public static TcpClient mClient = null;
        public static NetworkStream mStream = null;
        public static Thread mThread = null;
        public static Boolean mWorking = true;

        private static byte[] mBuffer = new byte[1024];
        private static Int32 mBytesRead = 0;
        private static StringBuilder mMessage = new StringBuilder();

        public Client()
        {
        }

        public static void Start()
        {
            mThread = new Thread(new ThreadStart(Working));
            // Because this is a background thread, it does not keep the process alive on exit.
            mThread.IsBackground = true;
            mThread.Start(); 
        }

        public static void Working()
        {
            while (mWorking)
            {
                try
                {
                    // A failed Connect lands in the outer catch, which closes the client, and the
                    // loop tries again at once with no delay.
                    mClient = new TcpClient();
                    mClient.Connect(Settings.mIp, 13579);

                    mStream = mClient.GetStream();

                    FormMain.mInstance.Connected();

                    while (mClient.Connected)
                    {
                        try
                        {
                            if (mStream.CanRead)
                            {
                                mMessage.Clear();

                                do
                                {
                                    // Chunks are read until no more bytes are waiting, so data
                                    // that arrives across several packets is joined into one
                                    // message.
                                    mBytesRead = mStream.Read(mBuffer, 0, mBuffer.Length);
                                    mMessage.Append(Encoding.ASCII.GetString(mBuffer, 0, mBytesRead));
                                }
                                while (mStream.DataAvailable);

                                // mBytesRead holds the count from the last Read, and zero means
                                // the remote side closed the connection.
                                if (mBytesRead == 0)
                                {
                                    Restart();
                                    break;
                                }

                                Module.mDoor.Event(mMessage.ToString());
                            }

                            else
                                Thread.Sleep(100);
                        }

                        catch
                        {
                            Restart();
                            break;
                        }
                    }
                }
                catch { if (mClient != null) mClient.Close(); }
            }
        }

        public static void Stop()
        {
            // The flag is cleared before closing, so the worker does not reconnect. Closing the
            // stream also ends a blocked Read, and the worker leaves its loop by itself: aborting
            // it can crash Mono while it makes the ThreadAbortException.
            mWorking = false;

            if (mStream != null) mStream.Close();
            if (mClient != null) mClient.Close();
        }

        public static void Restart()
        {
            if (mStream != null) mStream.Close();
            if (mClient != null) mClient.Close();

            FormMain.mInstance.Connection();
        }
    }
}
