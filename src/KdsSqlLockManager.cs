using Microsoft.Data.SqlClient;
using System;
using System.Data;
using System.Threading;

namespace SelteNex
{
    /// <summary>
    /// Keeps one open SQL connection and, through it, one slot lock named prefix plus index, e.g.
    /// "KDS0". Closing the connection releases the lock, so every reconnect has to acquire a slot
    /// again.
    /// </summary>
    public sealed class KdsSqlLockManager : IDisposable
    {
        private readonly string _connectionString;
        private readonly int _kdsCount;
        private readonly string _resourcePrefix;
        private readonly string _lockProcName;

        private readonly TimeSpan _keepAliveInterval;
        private readonly TimeSpan _reconnectDelay;

        /// <summary>
        /// _gate serializes Start and Stop. The worker thread reads and writes _conn and the
        /// acquired fields without taking it.
        /// </summary>
        private readonly object _gate = new object();

        private SqlConnection? _conn;
        private Thread? _worker;
        private CancellationTokenSource? _cts;

        public string? AcquiredResource { get; private set; }   // np. "KDS0"
        public int? AcquiredIndex { get; private set; }         // 0..kdsCount-1
        public string? LastError { get; private set; }

        public bool IsRunning => _worker != null && _worker.IsAlive;

        public KdsSqlLockManager(
            string connectionString,
            int kdsCount,
            string resourcePrefix = "KDS",
            string lockProcName = "dbo.spBlokadaZaloz",
            TimeSpan? keepAliveInterval = null,
            TimeSpan? reconnectDelay = null)
        {
            if (String.IsNullOrWhiteSpace(connectionString))
                throw new ArgumentException("connectionString is empty.", nameof(connectionString));
            // Slots tried run from 0 to kdsCount-1.
            if (kdsCount <= 0)
                throw new ArgumentOutOfRangeException(nameof(kdsCount), "kdsCount must be > 0.");

            _connectionString = connectionString;
            _kdsCount = kdsCount;
            _resourcePrefix = resourcePrefix;
            _lockProcName = lockProcName;

            // The defaults are a 10 s keep-alive and a 3 s reconnect delay.
            _keepAliveInterval = keepAliveInterval ?? TimeSpan.FromSeconds(10);
            _reconnectDelay = reconnectDelay ?? TimeSpan.FromSeconds(3);
        }

        // ---------------------------
        // Public API
        // ---------------------------

        /// <summary>
        /// Starts background thread: keep-alive + acquire first AVAILABLE KDS lock.
        /// Returns true if worker started; lock may become acquired a bit later.
        /// </summary>
        public bool Start()
        {
            lock (_gate)
            {
                // A second Start while one is running starts no other worker and tells whether
                // that worker holds a slot.
                if (_cts != null)
                    return AcquiredResource != null;

                _cts = new CancellationTokenSource();

                // pierwsza próba synchroniczna (krótka), żeby od razu spróbować złapać lock
                var ok = EnsureConnected_NoThrow() && AcquireFirstAvailable_NoThrow();

                // A background thread, so it never keeps the process alive on its own.
                _worker = new Thread(() => MaintainLoop(_cts.Token))
                {
                    IsBackground = true,
                    Name = "KdsSqlLockManager"
                };
                _worker.Start();

                return ok; // nawet jeśli false, worker będzie próbował dalej
            }
        }

        /// <summary>
        /// Stops background work and closes SQL connection (releases locks).
        /// </summary>
        public void Stop()
        {
            Thread? t;

            lock (_gate)
            {
                if (_cts == null)
                    return;

                try { _cts.Cancel(); } catch { /* ignore */ }
                // The join happens outside _gate, so the worker is not waited on while the gate is
                // held.
                t = _worker;
            }

            try
            {
                // Sleeps check for cancellation every 200 ms, so the worker normally ends well
                // within 5 s unless a SQL command is still running; one that runs longer cleans
                // up after itself when it ends.
                if (t != null && t.IsAlive)
                    t.Join(TimeSpan.FromSeconds(5));
            }
            catch { /* ignore */ }

            lock (_gate)
            {
                _worker = null;

                try { _cts?.Dispose(); } catch { /* ignore */ }
                _cts = null;

                // Closing the connection drops the server-side lock, so the acquired fields are
                // cleared with it.
                DisposeConnection_NoThrow();

                AcquiredResource = null;
                AcquiredIndex = null;
            }
        }

        // ---------------------------
        // Worker logic
        // ---------------------------

        private void MaintainLoop(CancellationToken ct)
        {
            // Each pass reconnects if needed, pings, acquires a slot if none is held, and then
            // waits the keep-alive interval. A failure waits the reconnect delay instead.
            while (!ct.IsCancellationRequested)
            {
                try
                {
                    // 1) Zapewnij połączenie (reconnect jeśli padło)
                    if (!IsConnectionOpen())
                    {
                        DisposeConnection_NoThrow();
                        var ok = EnsureConnected_NoThrow();
                        if (!ok)
                        {
                            SleepInterruptible(_reconnectDelay, ct);
                            continue;
                        }

                        // po reconnect lock mógł zniknąć -> spróbuj ponownie nabyć
                        AcquiredResource = null;
                        AcquiredIndex = null;
                    }

                    // 2) Keep-alive (sprawdź czy połączenie żyje)
                    var alive = Ping_NoThrow();
                    if (!alive)
                    {
                        // połączenie martwe -> kolejny obieg zrobi reconnect
                        DisposeConnection_NoThrow();
                        SleepInterruptible(_reconnectDelay, ct);
                        continue;
                    }

                    // 3) Jeśli nie posiadamy locka -> spróbuj pierwszego wolnego
                    if (AcquiredResource == null)
                    {
                        AcquireFirstAvailable_NoThrow();
                    }

                    // 4) Czekaj do kolejnej próby
                    SleepInterruptible(_keepAliveInterval, ct);
                }
                catch
                {
                    // ostatnia obrona: w pętli nie dopuszczamy do wyjątku poza loop
                    DisposeConnection_NoThrow();
                    SleepInterruptible(_reconnectDelay, ct);
                }
            }

            // A worker that outlived Stop's join closes what it opened or acquired after Stop.
            lock (_gate)
            {
                if (_worker == null)
                {
                    DisposeConnection_NoThrow();
                    AcquiredResource = null;
                    AcquiredIndex = null;
                }
            }
        }

        private static void SleepInterruptible(TimeSpan delay, CancellationToken ct)
        {
            // The delay is clamped to int range and slept in 200 ms slices so cancellation is
            // noticed quickly. For example, 3 s gives 15 slices, and the last slice is shorter
            // when the delay is not a multiple of 200.
            var ms = (int)Math.Min(int.MaxValue, delay.TotalMilliseconds);
            var step = 200; // sprawdzaj cancel co 200ms

            for (int i = 0; i < ms && !ct.IsCancellationRequested; i += step)
                Thread.Sleep(Math.Min(step, ms - i));
        }

        // ---------------------------
        // DB logic
        // ---------------------------

        private bool EnsureConnected_NoThrow()
        {
            try
            {
                if (IsConnectionOpen())
                    return true;

                _conn = new SqlConnection(_connectionString);
                _conn.Open();
                // LastError is cleared on success, so it reflects only the latest failure.
                LastError = null;
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                DisposeConnection_NoThrow();
                return false;
            }
        }

        private bool IsConnectionOpen()
        {
            var c = _conn;
            return c != null && c.State == ConnectionState.Open;
        }

        private bool Ping_NoThrow()
        {
            try
            {
                var c = _conn;
                if (c == null || c.State != ConnectionState.Open) return false;

                using var cmd = new SqlCommand("SELECT 1", c);
                cmd.CommandType = CommandType.Text;
                // A short 2 s timeout detects a dead link well before the next keep-alive pass.
                cmd.CommandTimeout = 2;
                cmd.ExecuteScalar();
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        private bool AcquireFirstAvailable_NoThrow()
        {
            try
            {
                var c = _conn;
                if (c == null || c.State != ConnectionState.Open)
                    return false;

                // Slots are tried in index order, so each device takes the lowest free one. When
                // all are taken this returns false and the loop retries on the next pass.
                for (int i = 0; i < _kdsCount; i++)
                {
                    var res = _resourcePrefix + i.ToString();

                    var r = ExecLockProc_NoThrow(c, res);

                    // Any non-negative return code from the procedure counts as acquired. Negative
                    // codes, including the ones made up below, move on to the next slot.
                    if (r >= 0)
                    {
                        AcquiredResource = res;
                        AcquiredIndex = i;
                        LastError = null;
                        return true;
                    }
                }

                // Nie złapaliśmy żadnego (wszystkie zajęte lub exception blokady)
                return false;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        private int ExecLockProc_NoThrow(SqlConnection conn, string resource)
        {
            try
            {
                using var cmd = new SqlCommand(_lockProcName, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 5;

                cmd.Parameters.Add("@p_strZasob", SqlDbType.NVarChar, 128).Value = resource;
                var pReturn = cmd.Parameters.Add("@RETURN_VALUE", SqlDbType.Int);
                pReturn.Direction = ParameterDirection.ReturnValue;

                cmd.ExecuteNonQuery();

                // A missing or non-int return value is turned into a negative code, so it never
                // counts as acquired.
                return pReturn.Value is int code ? code : -999999997;
            }
            catch (SqlException ex)
            {
                LastError = ex.Message;

                // jeśli connection padło — zamknij i pozwól keep-alive/reconnect zrobić swoje
                if (conn.State != ConnectionState.Open)
                    DisposeConnection_NoThrow();

                // -999999999 / -999999998 = błędy wywołania procedury (to NIE jest "lock nie nabyty")
                return -999999999;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return -999999998;
            }
        }

        /// <summary>
        /// Works with no connection at all. Errors on close and dispose are swallowed, and _conn
        /// always ends up null.
        /// </summary>
        private void DisposeConnection_NoThrow()
        {
            try
            {
                _conn?.Close();
            }
            catch { /* ignore */ }

            try
            {
                _conn?.Dispose();
            }
            catch { /* ignore */ }

            _conn = null;
        }

        public void Dispose()
        {
            // Dispose is Stop, so disposing closes the connection and releases the slot.
            Stop();
        }
    }
}
