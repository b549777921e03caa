/*
 * Queues check results from poller threads and writes them, one at a time, to SQLite on a single
 * background thread. Enqueue adds a LastInfo to the buffer and signals an event. The thread
 * started in the constructor runs Update, which blocks in Dequeue until an item exists and then
 * hands it to UpdateLastInfo. UpdateLastInfo, in one transaction, overwrites the matching
 * last_info row, increments the stats counters, and adds a state_changed row when the result
 * differs from the previous one. The buffer and event are guarded by a lock. The loop ends when
 * Program.AllStop is set, and Dispose stops the thread and closes the connection.
 */
using LorvoRio.DO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;

namespace LorvoRio.DBBR
{
    public class DBQueue:IDisposable
    {
        /// <summary>
        /// Static, so every DBQueue instance shares this one lock even though each has its own
        /// buffer and event.
        /// </summary>
        private static Object queueLock = new Object();        
        private Queue<LastInfo> buffer = new Queue<LastInfo>();
        /// <summary>
        /// Manual-reset event that stays signalled while the buffer holds items; Dequeue waits on
        /// it and clears it when it takes the last item.
        /// </summary>
        private ManualResetEvent emptyBuffer = new ManualResetEvent(false); 

        private SQLiteConnection Connection;
        private Thread UpdateThread;
        
        public DBQueue(SQLiteConnection connection)
        { 
            Connection=connection;            

            UpdateThread = new Thread(Update);
            // Background thread, so it does not keep the process alive; it can stay blocked in
            // Dequeue while the buffer is empty.
            UpdateThread.IsBackground = true;
            UpdateThread.Start();                      
        }

        private void RefreshBufferSizeInLog()
        {
            while(!Program.AllStop)
            {
                TextFile.debugWrite(string.Format("Buffer size: {0}", buffer!=null?buffer.Count:0));
                Thread.Sleep(3000);
            } 
        }
        private void Update()
        {
            do
            {
                try
                {
                    // Checked before every item, so a closed connection is reopened on the next
                    // cycle.
                    if(Connection.State!=ConnectionState.Open)
                        Connection.Open();
                    // Blocks until an item exists; any exception from opening or dequeuing is
                    // swallowed and the loop goes on.
                    LastInfo currentInfo = Dequeue();
                    UpdateLastInfo(currentInfo);
                }
                catch (Exception ex)
                {
                }
                // With this pause the thread handles at most about 33 items per second (1000 / 30
                // ms), fewer once write time is added.
                Thread.Sleep(30);
            } while (!Program.AllStop);
            Connection.Close();
        }

        private void UpdateLastInfo(LastInfo info)
        {
            // One transaction covers last_info, stats and state_changed, so a failure at any step
            // undoes all three together.
            SQLiteTransaction transaction = Connection.BeginTransaction();
            try
            {
                SQLiteCommand command = new SQLiteCommand(Connection);
                SQLiteCommand statsCommand = new SQLiteCommand(Connection);

                command.CommandText = "SELECT idLastInfo FROM last_info WHERE idRutera = "+info.IdRutera+" AND idAkcije = "+info.IdAkcije+" AND idTipaAkcije = "+info.IdTipaAkcije;
                statsCommand.CommandText = "SELECT total, success_count FROM stats WHERE idRutera = " + info.IdRutera + " AND idAkcije = " + info.IdAkcije + " AND idTipaAkcije = " + info.IdTipaAkcije;

                int total = 0;
                int successCount = 0;
                // Reads the current counters before any write; if no stats row exists they stay 0
                // and the later UPDATE matches nothing.
                SQLiteDataReader reader = statsCommand.ExecuteReader();
                if(reader.Read())
                {
                    total = reader.GetInt32(0);
                    successCount = reader.GetInt32(1);
                }
                // The reader is closed before the next commands run on the same connection.
                reader.Close();
                
                // Looks up the id of the last_info row for this router and action key; the UPDATE
                // below targets only that id.
                var commandResult = command.ExecuteScalar().ToString();

                command.CommandText = "UPDATE last_info SET rezultatTesta = " + info.RezultatTesta + ", timestamp = @timestamp, poruka=@poruka WHERE idLastInfo=" + commandResult;
                command.Parameters.AddWithValue("@timestamp", info.Timestamp);
                command.Parameters.AddWithValue("@poruka", info.Poruka);
                // Example: with total 9 and successCount 7, a Success result writes 10 and 8, and
                // any other result writes 10 and 7.
                statsCommand.CommandText = "UPDATE stats SET total = " + (++total) + ", success_count = " + (info.RezultatTesta == (int)State.Success ? successCount + 1 : successCount) + " WHERE idRutera = " + info.IdRutera + " AND idAkcije = " + info.IdAkcije + " AND idTipaAkcije = " + info.IdTipaAkcije;

                command.ExecuteNonQuery();
                statsCommand.ExecuteNonQuery();

                // RanijeStanje is the result the poller queued last time, so a row is inserted
                // only on a change, e.g. 0 after 1.
                if (info.RezultatTesta != info.RanijeStanje)
                {
                    SQLiteCommand command1 = new SQLiteCommand(Connection);
                    command1.CommandText = string.Format("insert into state_changed  (idGrupe,idRutera, idTipaAkcije, idAkcije, rezultatTesta, timestamp, poruka) values ({0}, {1}, {2}, {3}, {4}, @timestamp, @poruka)", info.IdGrupe, info.IdRutera, info.IdTipaAkcije, info.IdAkcije, info.RezultatTesta);
                    command1.Parameters.AddWithValue("@timestamp", info.Timestamp);
                    command1.Parameters.AddWithValue("@poruka", info.Poruka);
                    command1.ExecuteNonQuery();

                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The item is logged and dropped, not requeued.
                transaction.Rollback();
                TextFile.debugWrite(string.Format("Update chesk failed.\nRouter: {0}, Action: {1}", info.IdRutera, info.IdAkcije));
                TextFile.debugWrite(ex.Message);
            }
        }

        public void Enqueue(LastInfo info)
        {
            // Adding the item and setting the event under the lock keeps the event signalled
            // whenever the buffer is non-empty.
            lock (queueLock)
            {
                buffer.Enqueue(info); 
                emptyBuffer.Set(); 
            }            
        } 

        private LastInfo Dequeue()
        { 
            // Waits outside the lock so Enqueue can still take it.
            emptyBuffer.WaitOne();
            LastInfo info;
            lock (queueLock)
            {
                // The reset runs under the lock before the last item is removed, so a later
                // Enqueue sets the event again; otherwise the next call blocks.
                if (buffer.Count == 1) 
                    emptyBuffer.Reset();  
                info = buffer.Dequeue();
            }
            return info; 
        }        

        public void Dispose()
        {
            // Items still in the buffer are not written.
            UpdateThread.Abort();
            Connection.Close();
        }
    }
}
