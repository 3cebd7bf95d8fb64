using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Honeywell.Connection
{
    /// <summary>
    /// Abstract base class with methods to send and receive data to/from Honeywell printers/J-Stream devices
    /// </summary>
    public abstract class ConnectionBase : IDisposable
    {
        #region Hoody Stuff

        /// <summary>
        /// Status values as used in responses
        /// </summary>
        public enum PrinterResponse
        {
            /// <summary>
            /// No recognised response was received.
            /// </summary>
            Unknown,
            /// <summary>
            /// The printer/J-Stream device received and applied the last command that was send by the driver
            /// </summary>
            ACK,
            /// <summary>
            /// The printer/J-Stream device received the last command, but can't apply it (wrong argument, user is in a submenu and cannot accept a command, etc.). 
            /// Another possible reason is that the correct format was not applied in the "set" command, so the receipt (valid or invalid) can't be recognized or added to the printer by issuing the "do" command.
            /// </summary>
            NAK,
            /// <summary>
            /// The printer/J-Stream device is current applying a 'set' or 'do' command that may take an unknown length
            /// </summary>
            WRITING,
            /// <summary>
            /// Communication is restored to a printer currently executing a 'set' or 'do' command. A command cannot be applied while the printer is in the RESUME status.
            /// </summary>
            RESUME,
            /// <summary>
            /// Response to a "check idle" value or to "new job" value when a valid job comes back. This value is applied when the driver queries "any_job" and communication is restored while the printer is in the DONE status. In this case the driver "ACK"s so the printer knows it has received the last response.
            /// </summary>
            DONE
        }

        #endregion

        /// <summary>Delegate for notification of changes in counters for bytes sent or received via the connection</summary>
        public event EventHandler SizeCountersChanged
        {
            // Synchronized locks on this instance, so concurrent subscribers and unsubscribers
            // cannot lose each other's changes to the delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_SizeCountersChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_SizeCountersChanged -= value; }
        }

        /* Subscribers of the SizeCountersChanged event */
        private EventHandler m_SizeCountersChanged;
        /* Call the SizeCountersChanged event, if subscribed to */
        protected void OnSizeCountersChanged()
        {
            if (m_SizeCountersChanged != null)
                this.m_SizeCountersChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Determines whether this connection is open or not
        /// </summary>
        public virtual bool IsOpen { get { return m_IsOpen | m_Reconnecting; } }

        /// <summary>
        /// Determines whether this connection is active or not. When a TCP connection is lost for a few seconds, it becomes inactive, but usually comes back online after
        /// a while. 
        /// </summary>
        public virtual bool IsActive { get { return m_IsActive; } }

        /// <summary>
        /// This is a flag for external classes that use this connection primarily to check whether this connection is in the state of closing.
        /// <para>PLEASE NOTE THAT THIS AFFECTS <b>ALL CONNECTION TYPES</b>!<br />Before setting this property to false again, make sure that this connection is
        /// not internally in the process of being used.</para>
        /// </summary>
        public virtual bool IsClosing { get { return m_IsClosing; } set { m_IsClosing = value; } }

        /// <summary>
        /// The quantity of bytes available for retrieval
        /// </summary>
        public long BytesAvailable 
        {
            get 
            {
                long l;

                /* Avoid multiple thread conflicts */
                lock (m_DataLockRecv)
                {
                    // In asynchronous mode Position equals the number of unread bytes. The worker
                    // appends at Position, and every reader rewinds to 0 and truncates after
                    // taking data.
                    l = m_mStreamRecv.Position;
                }

                return l;
            }
        }

        /// <summary>
        /// Indicates whether this connection is in server mode
        /// </summary>
        public bool IsServerMode { get { return m_IsServerMode; } }

        /// <summary>
        /// Indicates whether this connection is in client mode
        /// </summary>
        public bool IsClientMode { get { return !m_IsServerMode; } }

        #region Variable Declarations

        /* Handles many things in this class that may conflict with using threads */
        protected object m_LockGeneral = new object();

        /* Lock to make the thread work safely */
        private object m_DataLockRecv = new object();
        private object m_DataLockSend = new object();

        /* To Modify, always use with lock object to prevent thread issues */
        private MemoryStream m_mStreamRecv = new MemoryStream();

        /* default of true to indicate if internal worker thread will be used */
        protected bool m_IsAsync = true;

        /* Track counts of data sent or received, visible via datacounters */
        private int m_DataSizeSent;
        private int m_DataSizeReceived;

        /* determines if this is server mode */
        private bool m_IsServerMode;

        /// <summary>
        /// The reader and the writer wrap the same stream, so they share its Position. Every read
        /// therefore has to seek before it uses the reader.
        /// </summary>
        private BinaryReader m_bReaderRecv;
        private BinaryWriter m_bWriterRecv;

        /* Internal worker thread that sends/receives the data and whether it is running */
        private Thread m_WorkerThread;
        private bool m_WorkerThreadActive;

        /* To Modify, always use with lock object to prevent thread issues */
        private List<byte[]> m_DataStorageSend = new List<byte[]>();

        /// <summary>
        /// This is shared by all instances and keyed by managed thread id. Each entry is needed
        /// only until its worker thread has read it at startup. The worker removes its entry when
        /// it calls CloseBase(true) itself.
        /// </summary>
        private static Dictionary<int, ConnectionBase> m_ThisLookup = new Dictionary<int, ConnectionBase>();

        /* marker for determining if reconnect is in progress or not (set by the worker thread during an automatic reconnect) */
        protected bool m_Reconnecting;
        /* marked to true at end of Open method and marked to false at the end of Close method */
        protected bool m_IsOpen;
        /* marked by the worker thread when the connection can be used for sending and receiving */
        protected bool m_IsActive;
        /* marked to true in the Close method (to signify shutdown in progress, so that this previously open connection won't accept any new 
         * data or read/write requests. This is set to false in the Open method when that method is called.
         */
        protected bool m_IsClosing;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for ConnectionBase for derived connection classes to use
        /// </summary>
        /// <param name="isServer">Client mode is expect when input is false</param>
        protected ConnectionBase(bool isServer)
        {
            m_IsServerMode = isServer;

            m_bReaderRecv = new BinaryReader(m_mStreamRecv);
            m_bWriterRecv = new BinaryWriter(m_mStreamRecv);
        }

        #endregion

        #region Dispose Stuff

        /// <summary>
        /// Destructor for this class
        /// </summary>
        ~ConnectionBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Public Dispose function for this class
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose function for this class that can only be called internally. (Not accessible to external classes).
        /// Performs Dispose procedures for only this class.
        /// </summary>
        /// <param name="disposing">True when called from Dispose(), false when called from the destructor</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #region Derived Class Methods

        /// <summary>
        /// Opens the underlying connection to the printer/j-stream device.
        /// </summary>
        protected abstract bool innerOpen();
        /// <summary>
        /// isInternalCall is true when the worker thread closes the connection itself, as CloseBase
        /// expects.
        /// </summary>
        protected abstract void Close(bool isInternalCall);

        /// <summary>
        /// read data from printer
        /// </summary>
        /// <param name="buffer">pass buffer to fill with data</param>
        /// <returns>bytes read, zero when no data is waiting</returns>
        protected abstract int innerRead(byte[] buffer);

        /// <summary>
        /// write buffer to printer verbatim
        /// </summary>
        /// <param name="buffer">pass buffer that is to be written - any size</param>
        protected abstract void innerWrite(byte[] buffer);

        /// <summary>
        /// Used only for server mode connections to determine if a client is requesting a connection
        /// </summary>
        protected abstract bool innerPending();

        /// <summary>
        /// Used only for server mode connections 
        /// </summary>
        protected abstract bool innerListen();

        /// <summary>
        /// Fetch a summary of the derived class's configuration details from within ToString
        /// </summary>
        protected abstract string ConfigSummary();

        /// <summary>
        /// Fetch a compact format of the derived class's configuration details from within ToString
        /// </summary>
        protected abstract string ConfigCompact();

        /// <summary>
        /// Fetch details of the derived class's configuration details from within ToString
        /// </summary>
        protected abstract string ConfigDetail();


        /// <summary>
        /// Used to determine whether there is data waiting to be read from the connection
        /// </summary>
        protected abstract bool HasData { get; }

        #endregion

        #region Helpers
        public int DataSizeSent
        {
            get 
            { 
                return this.m_DataSizeSent; 
            }

            private set 
            { 
                // Negative values are clamped to 0. An int counter that passes int.MaxValue wraps
                // negative, so int.MaxValue + 1 reads back as 0 rather than int.MinValue.
                this.m_DataSizeSent = Math.Max(value, 0);
                // The worker raises this while holding a data lock. Handlers run on the worker
                // thread, so a handler that waits on another thread's Read or Write can stall it.
                this.OnSizeCountersChanged();
            }
        }

        public int DataSizeReceived
        {
            get 
            {
                return this.m_DataSizeReceived;
            }
        
            private set
            {
                this.m_DataSizeReceived = Math.Max(value, 0);
                this.OnSizeCountersChanged();
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Resets counters of bytes sent or received by this connection
        /// </summary>
        public void ClearSizeCounters()
        {
            /* Avoid multiple thread conflicts */
            lock (m_DataLockRecv)
                DataSizeReceived = 0;

            /* Avoid multiple thread conflicts */
            lock (m_DataLockSend)
                DataSizeSent = 0;
        }

        /// <summary>
        /// Any and all pending data in the buffer will be removed, use this method if you suspect the buffer has data in it from someone generating data or even
        /// to remove data from a server that opens a connection with the connection you're reading from (generating data)
        /// </summary>
        public void ClearReadBuffer()
        {
            /* Avoid multiple thread conflicts */
            lock (m_DataLockRecv)
            {
                // Position goes back to 0 before truncating, so the next append starts at offset 0
                // and Position again equals the unread byte count.
                m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                m_mStreamRecv.SetLength(0);
            }
        }

        /// <summary>
        /// Only packets still queued are dropped. A packet the worker is already writing is
        /// finished, and the worker's removal check then leaves the emptied list alone.
        /// </summary>
        public void ClearWriteBuffer()
        {
            /* Avoid multiple thread conflicts */
            lock (m_DataLockSend)
                m_DataStorageSend.Clear();
        }

        /// <summary>Read data that may be pending. With this polling method, any data that was in the buffer or is sent shortly after this
        /// method is executed may be returned. Uses the system default encoding method</summary>
        /// <returns>The data that was read, or an empty string.</returns>
        public string Read() { return Read(Encoding.Default); }

        /// <summary>Read data that may be pending and will wait for a period of time for specified termination sequence. With this polling method,
        /// any data that was in the buffer or is sent shortly after this method is executed may be returned.</summary>
        /// <param name="endSequence">When data is left in the read buffer, it means that the 'endSequence' string was not found in the read buffer
        /// so you may want to keep polling for the remainder of the data intended.</param>
        /// <param name="msecTimeout">When a timeout value is used, this method will hang until the specified timeout. Any new data will be appended
        /// to the buffer, until the 'endSequence' string is detected. When the method is based on a timeout with no 'endSequence', any data and hence
        /// all data within it will be returned regardless of the timeout value (read will contain what was read in the timeout parameter). 
        /// Use -1 to wait for an indefinite time. In edge cases, a 100 millisecond grace period may exist after the 'endSequence' is detected or 
        /// for a non-triggered 'endSequence' between receipt of a data packet, and so long payloads
        /// are best avoided. Uses the system default encoding method</param>
        /// <returns>Returns a string with the first termination sequence or the msecTimeout value in milliseconds</returns>
        public string Read(string endSequence, long msecTimeout) { return Read(Encoding.Default, endSequence, msecTimeout); }

        /// <summary>Read data that may be pending. With this polling method, any data that was in the buffer or is sent shortly after this
        /// method is executed may be returned.</summary>
        public string Read(Encoding dataEncoding) { return Read(dataEncoding, "", 0); }

        /// <summary>
        /// endSequence must not be null, because its Length is read. A timeout of 0 returns only
        /// what is already buffered, or "" when nothing is.
        /// </summary>
        public string Read(Encoding dataEncoding, string endSequence, long msecTimeout)
        {
            string strReadBack = ""; if (!IsOpen) return strReadBack; if (IsClosing) return strReadBack;
            int nBytes;
            
            Byte[] buf;
            char[] charbuf;

            /* Synchronous mode */
            if (!m_IsAsync)
            {
                if (msecTimeout == 0)
                {
                    nBytes = 0;
                    buf = new Byte[32767];
                    if (HasData) nBytes = innerRead(buf);

                    /* Write buffer to 'MemoryStream' object for data transfer */
                    m_mStreamRecv.Write(buf, 0, nBytes);

                    /* Avoid multiple thread conflicts */
                    lock (m_DataLockRecv)
                    {
                        m_mStreamRecv.Read(buf, 0, nBytes);
                        m_mStreamRecv.SetLength(0);
                    }

                    if (dataEncoding != null)
                    {
                        charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                        dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                    }
                    else
                    {
                        charbuf = new char[nBytes];
                        for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                    }

                    strReadBack = new string(charbuf);

                    /* Cut the result off after the start of the end sequence */
                    if (endSequence.Length > 0 && strReadBack.Contains(endSequence))
                    {
                        int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                        strReadBack = strReadBack.Substring(0, nIndexOfCharacter + 1);
                    }
                }
                else
                {
                    bool isFoundMatch = false;
                    // A negative timeout (-1) waits with no time limit, until the end sequence
                    // appears.
                    bool infiniteLoop = (msecTimeout < 0);
                    DateTime timeStart = DateTime.Now;

                    /* Any other positive entry will hang for a number of milliseconds */
                    if (infiniteLoop) msecTimeout = long.MaxValue;

                    while (!isFoundMatch && ((DateTime.Now - timeStart).TotalMilliseconds < msecTimeout))
                    {
                        if (HasData)
                        {
                            buf = new Byte[32767];
                            nBytes = innerRead(buf);

                            /* Write buffer to 'MemoryStream' object for data transfer */
                            m_mStreamRecv.Write(buf, 0, nBytes);

                            if (m_mStreamRecv.Length == 0)
                            {
                                Thread.Sleep(100);
                            }
                            else
                            {
                                /* Avoid multiple thread conflicts */
                                lock (m_DataLockRecv)
                                {
                                    m_mStreamRecv.Read(buf, 0, nBytes);
                                    m_mStreamRecv.SetLength(0);
                                }

                                if (dataEncoding != null)
                                {
                                    charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                                    dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                                }
                                else
                                {
                                    charbuf = new char[nBytes];
                                    for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                                }

                                strReadBack += new string(charbuf);

                                isFoundMatch = (endSequence.Length > 0) && (strReadBack.IndexOf(endSequence) != -1);

                                if (isFoundMatch)
                                {
                                    int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                                    strReadBack = strReadBack.Substring(0, nIndexOfCharacter + 1);
                                }
                            }
                        }
                    }
                }
            }
            /* Normal working order */
            else
            { 
                /* Return all pertinent data of everything to this point regardless what the timeout is, but may be an empty value */
                if (msecTimeout == 0)
                {
                    /* Avoid multiple thread conflicts */
                    lock (m_DataLockRecv)
                    {
                        nBytes = (int)m_mStreamRecv.Position;
                        if (nBytes == 0) return "";

                        buf = new Byte[nBytes];

                        // The whole unread block is taken from offset 0 and the stream is emptied
                        // in the same lock. The worker therefore never appends into a half-read
                        // buffer.
                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        buf = m_bReaderRecv.ReadBytes(nBytes);

                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        m_mStreamRecv.SetLength(0);
                    }

                    if (dataEncoding != null)
                    {
                        charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                        dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                    }
                    else
                    {
                        charbuf = new char[nBytes];
                        for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                    }

                    strReadBack = new string(charbuf);

                    /* Cut the result off after the start of the end sequence */
                    if (endSequence.Length > 0 && strReadBack.Contains(endSequence))
                    {
                        int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                        strReadBack = strReadBack.Substring(0, nIndexOfCharacter + 1);
                    }
                }
                else
                {
                    bool isFoundMatch = false;
                    bool infiniteLoop = (msecTimeout < 0);
                    DateTime timeStart = DateTime.Now;

                    /* Any other positive entry will hang for a number of milliseconds */
                    if (infiniteLoop) msecTimeout = long.MaxValue;

                    while (!isFoundMatch && ((DateTime.Now - timeStart).TotalMilliseconds < msecTimeout))
                    {
                        // This length check is made without the lock. The block below takes the
                        // lock before reading, so data that arrives in between is simply picked
                        // up.
                        if (m_mStreamRecv.Length == 0)
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            /* Avoid multiple thread conflicts */
                            lock (m_DataLockRecv)
                            {
                                nBytes = (int)m_mStreamRecv.Length;
                                buf = new Byte[nBytes];

                                m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                                buf = m_bReaderRecv.ReadBytes(nBytes);

                                m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                                m_mStreamRecv.SetLength(0);
                            }

                            if (dataEncoding != null)
                            {
                                charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                                dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                            }
                            else
                            {
                                charbuf = new char[nBytes];
                                for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                            }

                            strReadBack += new string(charbuf);

                            isFoundMatch = (endSequence.Length > 0 ) ? strReadBack.Contains(endSequence) : false;

                            /* Cut the result off after the start of the end sequence */
                            if (isFoundMatch)
                            {
                                int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                                strReadBack = strReadBack.Substring(0, nIndexOfCharacter + 1);
                            }

                        }
                    }
                }
            }

            return strReadBack;
        }

        /// <summary>Read data that may be pending and will wait for a period of time for specified termination sequence. With this polling method,
        /// any data that was in the buffer or is sent shortly after this method is executed may be returned.</summary>
        /// <param name="endSequence">When data is left in the read buffer, it means that the 'endSequence' string was not found in the read buffer
        /// so you may want to keep polling for the remainder of the data intended.</param>
        /// <param name="msecTimeout">When a timeout value is used, this method will hang until the specified timeout. Any new data will be appended
        /// to the buffer, until the 'endSequence' string is detected. When the method is based on a timeout with no 'endSequence', any data and hence
        /// all data within it will be returned regardless of the timeout value (read will contain what was read in the timeout parameter). 
        /// Use -1 to wait for an indefinite time. In edge cases, a 100 millisecond grace period may exist after the 'endSequence' is detected or 
        /// for a non-triggered 'endSequence' between receipt of a data packet, and so long payloads
        /// are best avoided. Uses the system default encoding method</param>
        /// <returns>Returns a string with the first termination sequence or the msecTimeout value in milliseconds</returns>
        public string ReadLine(string endSequence, long msecTimeout) { return ReadLine(Encoding.Default, endSequence, msecTimeout); }
        /// <summary>
        /// ReadLine keeps text up to and including the first "\r\n" after the end sequence. For
        /// example, "OK\r\nrest" with endSequence "OK" gives "OK\r\n".
        /// </summary>
        public string ReadLine(Encoding dataEncoding, string endSequence, long msecTimeout)
        {
            string strReadBack = ""; if (!this.IsOpen) return strReadBack; if (IsClosing) return strReadBack;
            int nBytes;
            Byte[] buf;
            char[] charbuf;

            /* Synchronous mode */
            if (!m_IsAsync)
            {
                if (msecTimeout == 0)
                {
                    nBytes = 0;
                    buf = new Byte[32767];
                    if (HasData) nBytes = innerRead(buf);

                    /* Write buffer to 'MemoryStream' object for data transfer */
                    m_mStreamRecv.Write(buf, 0, nBytes);

                    /* Avoid multiple thread conflicts */
                    lock (m_DataLockRecv)
                    {
                        m_mStreamRecv.Read(buf, 0, nBytes);
                        m_mStreamRecv.SetLength(0);
                    }

                    if (dataEncoding != null)
                    {
                        charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                        dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                    }
                    else
                    {
                        charbuf = new char[nBytes];
                        for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                    }

                    strReadBack = new string(charbuf);

                    /* Keep everything up to the end of the line holding the end sequence */
                    if (!endSequence.Equals("") && strReadBack.Contains(endSequence))
                    {
                        int nIndexOfCharacter = strReadBack.IndexOf(endSequence);
                        
                        string strnip = strReadBack.Substring(nIndexOfCharacter);
                        string shortSeq = (strnip.IndexOf("\r\n") < 0) ? strnip : strnip.Substring(0, strnip.IndexOf("\r\n") + 2);

                        strReadBack = strReadBack.Substring(0, nIndexOfCharacter + shortSeq.Length);
                    }
                }
                else
                {
                    bool isFoundMatch = false;
                    bool infiniteLoop = (msecTimeout < 0);
                    DateTime timeStart = DateTime.Now;

                    /* Any other positive entry will hang for a number of milliseconds */
                    if (infiniteLoop) msecTimeout = long.MaxValue;

                    while (!isFoundMatch && ((DateTime.Now - timeStart).TotalMilliseconds < msecTimeout))
                    {
                        if (HasData)
                        {
                            buf = new Byte[32767];
                            nBytes = innerRead(buf);

                            /* Write buffer to 'MemoryStream' object for data transfer */
                            m_mStreamRecv.Write(buf, 0, nBytes);

                            if (m_mStreamRecv.Length == 0)
                            {
                                Thread.Sleep(100);
                            }
                            else
                            {
                                /* Avoid multiple thread conflicts */
                                lock (m_DataLockRecv)
                                {
                                    m_mStreamRecv.Read(buf, 0, nBytes);
                                    m_mStreamRecv.SetLength(0);
                                }

                                if (dataEncoding != null)
                                {
                                    charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                                    dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                                }
                                else
                                {
                                    charbuf = new char[nBytes];
                                    for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                                }

                                strReadBack += new string(charbuf);

                                isFoundMatch = (endSequence.Length > 0) && (strReadBack.IndexOf(endSequence) != -1);

                                if (isFoundMatch)
                                {
                                    int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                                    string strnip = strReadBack.Substring(nIndexOfCharacter);
                                    string shortSeq = (strnip.IndexOf("\r\n") < 0) ? strnip : strnip.Substring(0, strnip.IndexOf("\r\n") + 2);

                                    strReadBack = strReadBack.Substring(0, nIndexOfCharacter + shortSeq.Length);
                                }
                            }
                        }
                    }
                }
            }
            /* Normal working order */
            else
            {
                /* Return all pertinent data of everything to this point regardless what the timeout is, but may be an empty value */
                if (msecTimeout == 0)
                {
                    /* Avoid multiple thread conflicts */
                    lock (m_DataLockRecv)
                    {
                        nBytes = (int)m_mStreamRecv.Position;
                        if (nBytes == 0) return "";

                        buf = new Byte[nBytes];

                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        buf = m_bReaderRecv.ReadBytes(nBytes);

                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        m_mStreamRecv.SetLength(0);
                    }

                    if (dataEncoding != null)
                    {
                        charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                        dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                    }
                    else
                    {
                        charbuf = new char[nBytes];
                        for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                    }

                    strReadBack = new string(charbuf);

                    /* Keep everything up to the end of the line holding the end sequence */
                    if (!endSequence.Equals("") && strReadBack.Contains(endSequence))
                    {
                        int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                        string strnip = strReadBack.Substring(nIndexOfCharacter);
                        string shortSeq = (strnip.IndexOf("\r\n") < 0) ? strnip : strnip.Substring(0, strnip.IndexOf("\r\n") + 2);

                        strReadBack = strReadBack.Substring(0, nIndexOfCharacter + shortSeq.Length);
                    }
                }
                else
                {
                    bool isFoundMatch = false;
                    bool infiniteLoop = (msecTimeout < 0);
                    DateTime timeStart = DateTime.Now;

                    /* Any other positive entry will hang for a number of milliseconds */
                    if (infiniteLoop) msecTimeout = long.MaxValue;

                    while (!isFoundMatch && ((DateTime.Now - timeStart).TotalMilliseconds < msecTimeout))
                    {
                        if (m_mStreamRecv.Length == 0)
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            /* Avoid multiple thread conflicts */
                            lock (m_DataLockRecv)
                            {
                                nBytes = (int)m_mStreamRecv.Length;
                                buf = new Byte[nBytes];

                                m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                                buf = m_bReaderRecv.ReadBytes(nBytes);

                                m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                                m_mStreamRecv.SetLength(0);
                            }

                            if (dataEncoding != null)
                            {
                                charbuf = new char[dataEncoding.GetCharCount(buf, 0, nBytes)];
                                dataEncoding.GetDecoder().GetChars(buf, 0, nBytes, charbuf, 0, true);
                            }
                            else
                            {
                                charbuf = new char[nBytes];
                                for (int i = 0; i < nBytes; i++) charbuf[i] = (char)buf[i];
                            }

                            strReadBack += new string(charbuf);

                            isFoundMatch = (endSequence.Length > 0) ? strReadBack.Contains(endSequence) : false;

                            /* Keep everything up to the end of the line holding the end sequence */
                            if (isFoundMatch)
                            {
                                int nIndexOfCharacter = strReadBack.IndexOf(endSequence);

                                string strnip = strReadBack.Substring(nIndexOfCharacter);
                                string shortSeq = (strnip.IndexOf("\r\n") < 0) ? strnip : strnip.Substring(0, strnip.IndexOf("\r\n") + 2);

                                strReadBack = strReadBack.Substring(0, nIndexOfCharacter + shortSeq.Length);
                            }

                        }
                    }
                }
            }

            return strReadBack;
        }

        /// <summary>Read data from the Honeywell printer connection. Use isOpen before any and all reads/writes. Reads from assigned buffer with matching parameters. Requires use of isOpen prior to any use.</summary>
        /// <param name="buffer">Byte[] that has enough room for length.</param>
        /// <param name="offset">Start index in Byte[] that is of length -length- when reading. Generally, 0.</param>
        /// <param name="length">Maximum number of bytes to copy into the buffer. Can't be greater than the room left in the Byte array.</param>
        /// <returns>Integer of the number of bytes copied into the buffer. Is 0 if no data or on error.</returns>
        public int Read(byte[] buffer, int offset, int length)
        {
            if (!IsOpen) return 0; if (IsClosing) return 0;
            int nReturn = 0;

            Byte[] outbuf;

            /* Synchronous mode */
            if (!m_IsAsync)
            {
                try
                {
                    outbuf = new Byte[32767];
                    nReturn = innerRead(outbuf);

                    if (nReturn <= length)
                    {
                        Array.Copy(outbuf, 0, buffer, offset, nReturn);
                    }
                    else
                    {
                        nReturn = length;
                        Array.Copy(outbuf, 0, buffer, offset, nReturn);
                    }
                }
                catch (Exception)
                {
                    nReturn = 0;
                }
            }
            else
            {
                /* Avoid multiple thread conflicts */
                lock (m_DataLockRecv)
                {
                    // With nothing buffered, 0 is returned and the buffer argument is left
                    // untouched.
                    int nRead = (int)m_mStreamRecv.Position;
                    if (nRead == 0) return 0;

                    m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                    nReturn = m_bReaderRecv.Read(buffer, offset, Math.Min(length, nRead));
                    if (nReturn == nRead)
                    {
                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        m_mStreamRecv.SetLength(0);
                    }
                    else
                    {
                        // A partial read keeps the rest of the data. The unread bytes are read
                        // out, the stream is emptied, and they are written back from offset 0, so
                        // Position again equals the unread count. For example, with 10 bytes
                        // buffered and length 4, 4 bytes are returned, 6 are rewritten and
                        // Position ends at 6.
                        outbuf = m_bReaderRecv.ReadBytes(nRead - nReturn);
                        m_mStreamRecv.Seek(0, SeekOrigin.Begin);
                        m_mStreamRecv.SetLength(0);
                        m_bWriterRecv.Write(outbuf, 0, outbuf.Length);
                    }
                }
            }

            return nReturn;
        }

        /// <summary>Write packets to Honeywell printer connected via the current path specified (
        /// Ethernet TCP/IP, USB, Serial port, Bluetooth, Wi-Fi/802.11x). Specific packet sizes 
        /// that are safe from being split during TCP/IP transmission is different for different
        /// components required to drive the data to the printer. In Bluetooth testing data in tests
        /// of 5,450 bytes will not be split over 10 times out of 200. During those tests byte 
        /// counts of 5,500 and 5,600 don't get split either, but at least 1 out of 500 will split. 
        /// Test packet sizes of 6000, 7000, 8000, and 10,000 bytes all split every time, with quantities of 
        /// 200 packets, and with at least 10 splits during each iteration.</summary> 
        /// <param name="data">ASCII string to write to printer connection</param>
        public void Write(string data) { this.Write(data, Encoding.Default); }
        public void Write(string data, Encoding dataEncoding)
        {
            Byte[] abuf = dataEncoding.GetBytes(data);
            this.Write(abuf, 0, abuf.Length);
        }
        

        /// <summary>Write packets to Honeywell printers connected via the current path specified (Ethernet TCP/IP, USB, Serial port, Bluetooth, Wi-Fi/802.11x). Specific packet sizes that are safe from being split during TCP/IP transmission is different for different components required to drive the data to the printer. In Bluetooth testing data in tests of 5450 bytes will not be split over 10 times out of 200. During those tests byte counts of 5500 and 5600 don't get split either, but at least 1 out of 500 will split. Test packet sizes of 6000, 7000, 8000, and 10000 bytes all split every time, with quantities of 200 packets, and with at least 10 splits during each iteration</summary>
        /// <param name="buffer">Byte array to write to printer</param>
        public void Write(byte[] buffer) { this.Write(buffer, 0, buffer.Length); }
        /// <summary>
        /// The copy length is the smaller of length and the bytes left after offset. For example, a
        /// 10-byte buffer with offset 4 and length 100 gives 6 bytes. A null buffer becomes a
        /// zero-length packet, and the copy loop then never touches it.
        /// </summary>
        public void Write(byte[] buffer, int offset, int length) 
        { 
            Byte[] inbuf;
            if (buffer == null)
                inbuf = new Byte[0];
            else
                inbuf = new Byte[Math.Min(buffer.Length - offset, length)];

            if (!IsOpen) return; if (IsClosing) return;

            /* Copy data during param checks */
            for (int i = 0; i < inbuf.Length; i++) inbuf[i] = buffer[i + offset];

            /* Synchronous mode */
            if (!this.m_IsAsync)
            {
                /* Exceptions can also come from this part when the printer/J-Stream device unexpectedly gets disconnected */
                try
                {
                    // Only IOException is swallowed here. Any other exception from innerWrite
                    // reaches the caller.
                    this.innerWrite(inbuf);
                }
                catch (IOException)
                {
                }
            }
            else
            {
                // Packets are queued in call order, and the worker sends them strictly from the
                // head, so order is preserved.
                lock (m_DataLockSend)
                    this.m_DataStorageSend.Add(inbuf);
            }
        }

        /// <summary>
        /// Can be used after a normal 'Write' operation to the printer/J-Stream device.
        /// </summary>
        /// <param name="msecTimeout">Number of milliseconds to wait for response</param>
        protected PrinterResponse WaitResponse(int msecTimeout)
        {
            // WaitResponse keeps a sliding window of the last five characters and reads one byte
            // per call. It sleeps 200 ms whenever nothing has arrived.
            string strTotalRead = "";
            Byte[] readByte = new Byte[1];
            DateTime timeStart = DateTime.Now;

            if (!this.IsOpen) return PrinterResponse.Unknown; if (IsClosing) return PrinterResponse.Unknown;

            while ((DateTime.Now - timeStart).TotalMilliseconds < msecTimeout)
            {
                // The public Read is used, so this works both with the worker thread and in
                // synchronous mode.
                if (this.Read(readByte, 0, 1) != 0)
                    strTotalRead = (strTotalRead.Length == 5) ? strTotalRead.Substring(1) + (char)readByte[0] :
                        strTotalRead + (char)readByte[0];
                else
                    Thread.Sleep(200);

                // Anything before the first '{' is discarded, so stray bytes ahead of a reply do
                // not block recognition.
                if (strTotalRead.IndexOf("{") != -1)
                    strTotalRead = strTotalRead.Substring(strTotalRead.IndexOf("{"));

                /* Return properly if a response has arrived */
                if (strTotalRead.Length >= 5 && strTotalRead.Length == 5 && strTotalRead.StartsWith("{") && strTotalRead.EndsWith("}"))
                {
                    PrinterResponse pRet = PrinterResponse.Unknown;
                    // A reply is recognised only when the window is exactly five characters,
                    // starting with '{' and ending with '}'. Its second character selects the
                    // result, and an unknown letter gives Unknown. For example, a window of
                    // "{N..}" maps to NAK.
                    switch (strTotalRead.Substring(0, 2))
                    {
                        case "{A":
                            pRet = PrinterResponse.ACK;
                            break;

                        case "{N":
                            pRet = PrinterResponse.NAK;
                            break;

                        case "{W":
                            pRet = PrinterResponse.WRITING;
                            break;

                        case "{R":
                            pRet = PrinterResponse.RESUME;
                            break;

                        case "{D":
                            pRet = PrinterResponse.DONE;
                            break;

                        default:
                            break;

                    }
                    return pRet;
                }
            }

            // Unknown is also returned when the timeout passes without a complete reply, or when
            // the connection is closed or closing.
            return PrinterResponse.Unknown;
        }

        #endregion

        #region Post Internal Methods

        /// <summary>When a connection isn't already open, this function indicates to the driver that we can start sending
        /// data to a printer connection.</summary>
        public bool Open()
        {
            bool isCanContinue = true;

            /* Avoid multiple thread conflicts */
            lock (m_LockGeneral)
            {
                // Calling Open on a connection that is already open does nothing and returns true.
                if (!m_IsOpen)
                {
                    if (!this.m_IsAsync)
                    {
                        isCanContinue = innerOpen();

                        // Only innerOpen can set m_IsOpen to true here. If it does not, the open
                        // flags stay as they were and no worker thread is started, whatever
                        // innerOpen returned.
                        if (m_IsOpen)
                        {
                            m_Reconnecting = false;
                            m_IsClosing = false;
                        }
                    }
                    else
                    {
                        isCanContinue = innerOpen();

                        if (m_IsOpen)
                        {
                            /* Assign a worker thread to send/receive the data */
                            if (m_WorkerThread == null)
                            {
                                m_WorkerThread = new Thread(ThreadCommunicationBackend);
                                // As a background thread, the worker does not keep the process
                                // alive on exit.
                                m_WorkerThread.IsBackground = true;
                                m_WorkerThread.Name = "Communications";

                                /* Lookup connection by thread ID */
                                lock (m_ThisLookup)
                                    m_ThisLookup[m_WorkerThread.ManagedThreadId] = this;

                                /* All Open function duties completed, so re-enable the pipes and reset the reconnect marker */
                                m_Reconnecting = false;
                                m_IsClosing = false;

                                m_WorkerThread.Start();
                            }

                            m_Reconnecting = false;
                        }
                    }
                }
            }

            return isCanContinue;
        }

        /// <summary>Wait for a period of time or until data transmitted to the printing device</summary>
        /// <param name="timeout_msec">Time in milliseconds to wait before returning 'false'.</param>
        /// <returns>True if data has sent completely successfully or the connection is not active, False if timeout has expired</returns>
        public bool WaitForEmptyBuffer(int timeout_msec)
        {
            // The deadline is fixed once. A timeout of 0 or less leaves no time to wait, so the
            // result is false whenever data is queued or the queue is checked after the deadline.
            // For example, timeout_msec = 500 allows about five checks 100 ms apart.
            DateTime dtLimit = DateTime.Now + new TimeSpan(0, 0, 0, 0, timeout_msec);

            /* Nothing can be sent while the connection is not active */
            if (!this.IsActive)
                return true;

            // Only an empty send queue counts as success. A packet being written still counts
            // until the worker removes it after innerWrite returns.
            while (DateTime.Now < dtLimit)
            {
                lock (this.m_DataLockSend)
                    if (this.m_DataStorageSend.Count == 0)
                        return true;

                Thread.Sleep(100);
            }

            return false;
        }

        /// <summary>When a connection is already open, this function closes that connection. A 2 second sleep is incorporated
        /// before closing the connection so that no data loss is experience. Reconnection mode (IsOpen() triggers a reconnect)
        /// will be disabled while Close is awaiting the shutdown of the worker threads</summary>
        public void Close()
        {
            // The fixed 2-second pause gives the worker time to send what is still queued before
            // closing starts. Close always costs at least that long.
            Thread.Sleep(2000);

            Close(false);
        }

        protected void CloseBase(bool isInternalCall)
        {
            /* Flag that prevents reconnects and sets up the asynchronous thread to self terminate */
            m_IsClosing = true;

            if (this.m_IsAsync)
            {
                if (!isInternalCall)
                {
                    /* Worker thread is only active when the connection is open */
                    while (this.m_WorkerThread != null && this.m_WorkerThreadActive)
                        Thread.Sleep(100);

                    this.m_WorkerThread = null;
                }
                /* called from the worker thread itself */
                else
                {
                    // This is reached when the worker closes itself. The thread-id entry is no
                    // longer needed once the worker is running, so it is dropped here.
                    lock (m_ThisLookup)
                        m_ThisLookup.Remove(Thread.CurrentThread.ManagedThreadId);
                }
            }

            /* Bypass cleanup during auto reconnect */
            if (!m_Reconnecting)
            {
                /* Ensure all data's flushed */
                this.ClearReadBuffer();
                this.ClearWriteBuffer();
            }
        }

        #endregion

        #region Overloaded Expanded ToString
        public override string ToString()
        {
            return this.ToString("L");
        }

        public string ToString(string format)
        {
            string r = "";

            // The format is case-sensitive. "L", "C" and "S" are accepted, and anything else,
            // including null, throws.
            if (format == "L")
                r = ConfigDetail();
            else if (format == "C")
                r = ConfigCompact();
            else if (format == "S")
                r = ConfigSummary();
            else
                throw new ArgumentOutOfRangeException("ToString parameter must be 'L' or 'S'");

            return r;
        }
        #endregion

        #region Internal Threaded Worker Method

        /// <summary>
        /// The thread entry is static and takes no argument, so the owning connection is found
        /// through m_ThisLookup by thread id. Open writes that entry before calling Start, so it
        /// already exists when this line runs.
        /// </summary>
        protected static void ThreadCommunicationBackend()
        {
            /* Using an internal operating thread, look up our parent ConnectionBase based on the thread ID */
            ConnectionBase mparent;
            lock (m_ThisLookup)
                mparent = m_ThisLookup[Thread.CurrentThread.ManagedThreadId];
            int nRead;
            bool bfirstsweep = true, bidle = false, bencourageclose = false;

            /* Get constants pre-allocated to save time in loop */
            Byte[] buff = new Byte[65536], bs = null;

            /* Let our connection know that we've started up (without it the Close() method can lock up) */
            mparent.m_WorkerThreadActive = true;

            /* We need to make sure that there is no reconnecting and closing as we start */
            mparent.m_Reconnecting = mparent.m_IsClosing = false;

            try
            {
                // If Open did not leave the connection open, the worker marks itself inactive and
                // closing. The outer loop then makes only its mandatory first pass.
                if (!mparent.m_IsOpen)
                {
                    mparent.m_IsActive = false;
                    mparent.m_IsClosing = true;
                }

                /* The first sweep always runs, afterwards keep going until closing */
                while (bfirstsweep || !mparent.IsClosing)
                {
                    bfirstsweep = false;

                    /* Setup all services for driver use (uses IsActive status) */
                    if (mparent.IsServerMode)
                    {
                        // While listening for a client, the connection reports inactive. It
                        // becomes active only once innerListen reports a connection.
                        if (mparent.m_IsActive)
                        {
                            mparent.m_IsActive = false;
                        }

                        /* Listen for incoming connections (use this.IsActive to determine state of connection) */
                        if (!mparent.innerListen()) 
                        {
                            /* sleep - no pending connections */
                            System.Threading.Thread.Sleep(100);
                            // This retries listening every 100 ms until a client connects or
                            // closing is requested.
                            continue;
                        }
                    }
                    
                    /* Only let this flag open when necessary (when listening locates a connection) */
                    mparent.m_IsActive = true;

                    /* Send our data out over the connection or read data back */
                    while (mparent.IsActive)
                    {
                        /* This prevents looping too quickly on the processor when the previous loop neither sent nor received data */
                        if (bidle && !bencourageclose)
                        {
                            // The sleep is skipped while a reconnect is pending, so the reconnect
                            // is attempted on the very next pass.
                            Thread.Sleep(100);
                        }

                        /* Marked idle until data is sent or received in this loop */
                        bidle = true;

                        // This is set when a write throws or, in server mode, when a new client is
                        // pending. The reconnect happens at the top of the next pass.
                        if (bencourageclose)
                        {
                            /* Only act when marked for the first time */
                            if (Monitor.TryEnter(mparent.m_LockGeneral))
                            {
                                try
                                {
                                    try
                                    {
                                        bencourageclose = false;
                                        // m_Reconnecting keeps IsOpen reporting true during the
                                        // reconnect, so readers and writers are not turned away.
                                        // It also makes CloseBase skip clearing the read and write
                                        // buffers, so queued data survives the reconnect.
                                        mparent.m_Reconnecting = true;

                                        /* Connection is already dead, don't request a lingering */
                                        mparent.Close(true);

                                        /* Add a short wait period to allow everything to recompose */
                                        System.Threading.Thread.Sleep(500);

                                        // Open is called while this thread already holds
                                        // m_LockGeneral through TryEnter. Monitor locks are
                                        // reentrant, so Open's own lock does not deadlock.
                                        // m_WorkerThread still refers to this running thread, so
                                        // Open starts no second worker.
                                        mparent.Open();

                                        /* Up till now prevented auto reconnect from shutting down the reconnect, so this closes the loop */
                                        mparent.m_IsClosing = false;

                                        // In server mode the worker drops back to listening.
                                        // Marking the connection inactive ends the inner loop, and
                                        // queued data is dropped rather than sent to whichever
                                        // client connects next.
                                        if (mparent.IsServerMode)
                                        {
                                            mparent.m_IsActive = false;
                                            mparent.ClearWriteBuffer();
                                            continue;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // This is caught by the outer catch below, which ends the
                                        // worker through the normal cleanup path. The caller of
                                        // Open or Write never sees it.
                                        throw new SystemException("Reconnect failed: " + e.Message);
                                    }
                                }
                                finally
                                {
                                    Monitor.Exit(mparent.m_LockGeneral);
                                }
                            }
                            else
                            {
                                /* Try again on the next loop unless the connection is closing */
                                if (!mparent.IsClosing)
                                    continue;

                                // The lock is held elsewhere and closing has begun, so the
                                // send/receive loop is left instead of retrying.
                                break;
                            }
                        }

                        /* Send data over the connection */
                        lock (mparent.m_DataLockSend)
                        {
                            // The head packet is only peeked here, under the lock. It is written
                            // outside the lock, so Write callers are not blocked during a slow
                            // innerWrite. It stays queued until the write succeeds, so a packet
                            // whose write throws is sent again after the reconnect.
                            bs = null;

                            /* Data was found in the buffer */
                            if (mparent.m_DataStorageSend.Count > 0)
                            {
                                bs = mparent.m_DataStorageSend[0];
                            }
                        }

                        if (bs != null)
                        {
                            /* Handle the connection drop and wait technique to re-open connection... */
                            try
                            {
                                // A pass that attempted a send is not idle, even if the write then
                                // fails, so the reconnect starts without the 100 ms pause.
                                bidle = false;

                                mparent.innerWrite(bs);
                                lock (mparent.m_DataLockSend)
                                {
                                    // Removal happens only if the head is still the same array
                                    // that was just written. ClearWriteBuffer may have emptied the
                                    // list while innerWrite ran without the lock, and a plain
                                    // RemoveAt(0) would then drop a different, unsent packet. The
                                    // byte count is added either way.
                                    mparent.DataSizeSent += bs.Length;
                                    /* Prevents a delete at position 0 */
                                    if (mparent.m_DataStorageSend.Count > 0 && mparent.m_DataStorageSend[0] == bs)
                                        mparent.m_DataStorageSend.RemoveAt(0);
                                }
                            }
                            catch
                            {
                                /* Encourage a reconnect to occur during the next loop */
                                bencourageclose = true;

                                /* Get back to the top of this loop to perform the restart */
                                continue;
                            }
                        }

                        /* All data has been sent and close is in progress */
                        if (mparent.IsClosing && mparent.m_DataStorageSend.Count == 0)
                            break;


                        /* Look for incoming request for data connection */
                        if (!mparent.HasData && mparent.IsServerMode && mparent.innerPending())
                        {
                            // When a server connection has no data waiting but another client is
                            // pending, a reconnect cycle is triggered. That cycle closes the
                            // current client so that listening can accept the new one.
                            bencourageclose = true;
                        }

                        /* Attempt to read a large portion of data if there is any to read - all data is stored internal to the driver */
                        else if (mparent.HasData)
                        {
                            /* Avoid multiple thread conflicts */
                            lock (mparent.m_DataLockRecv)
                            {
                                // This runs under the receive lock, so no reader can rewind the
                                // stream between innerRead and the append. Up to 64 KiB are taken
                                // per pass, and the counter is raised by the actual count
                                // returned.
                                nRead = mparent.innerRead(buff);
                                mparent.DataSizeReceived += nRead;
                                mparent.m_bWriterRecv.Write(buff, 0, nRead);

                                bidle = false;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // This cleanup runs both after a normal close and after any exception in the loop
            // above.
            try
            {
                /* No judgement of closing, for here, we are now irrefutably closing - a cleanup operation
                 * 
                 * Also reached after an exception in the block above */
                mparent.m_Reconnecting = false;
                bencourageclose = false;

                /* Close our connection in this worker thread (this turns off auto-reconnect) */
                mparent.Close(true);

                /* Then set to denote that our close has completed */
                mparent.m_IsActive = false;

                // These flags are cleared so that a later Open passes its !m_IsOpen check and can
                // start a fresh worker.
                mparent.m_IsOpen = false;
                mparent.m_IsClosing = false;
            }

            finally
            {
                /* But we even have to indicate that we're gone */
                mparent.m_WorkerThreadActive = false;
                // The field is cleared so that the next Open creates a new worker thread instead
                // of assuming one exists.
                mparent.m_WorkerThread = null;

                /* Drop any data that was not sent */
                mparent.ClearWriteBuffer();
            }
        }

        #endregion
    }
}
