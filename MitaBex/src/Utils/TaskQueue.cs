/*
 * Runs queued actions one at a time, first in first out, on a single background task started by
 * the constructor. AddTask appends under a lock; the loop polls about every millisecond, takes the
 * head under the same lock and runs it outside the lock, logging any exception. The finalizer
 * cancels the token, which ends the loop once the queue is collected.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MitaBex.Utils
{
    public class TaskQueue
    {
        private LinkedList<Action> _actionQueue = new LinkedList<Action>();
        private object _lock = new object();
        private bool _started;
        private readonly CancellationTokenSource _exitSource = new CancellationTokenSource();

        public TaskQueue()
        {
            Start();
        }

        ~TaskQueue()
        {
            _exitSource.Cancel();
        }

        public void Start()
        {
            // A second Start only logs a warning, so the queue never has two consumers.
            if (_started)
            {
                Logger.Warn("Task queue already running.");
                return;
            }

            _started = true;

            // The loop captures only these locals, so the queue instance stays collectable.
            LinkedList<Action> actionQueue = _actionQueue;
            object queueLock = _lock;
            CancellationToken exitToken = _exitSource.Token;

            Task.Run(() =>
            {
                try
                {
                    while (!exitToken.IsCancellationRequested)
                    {
                        Thread.Sleep(1);   // Act asyncronously, but don't gobble the CPU

                        // Count is read without the lock; this loop is the only remover, so a
                        // non-empty queue stays non-empty until the head is taken below.
                        if (actionQueue.Count > 0)
                        {
                            Action action = null;

                            lock (queueLock)
                            {
                                action = actionQueue.First.Value;
                                actionQueue.RemoveFirst();
                            }

                            // AddTask accepts null, and a null action is skipped.
                            if (action != null)
                            {
                                try
                                {
                                    // Runs outside the lock so an action can call AddTask without
                                    // blocking.
                                    action();
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error(ex.Message + "\n" + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception reaching here ends the loop, and later tasks are never run.
                    Logger.Error(ex.Message + "\n" + ex.StackTrace);
                }
            });

            Logger.Info("Task queue started!");
        }

        public void AddTask(Action action)
        {
            lock (_lock)
            {
                _actionQueue.AddLast(action);
            }
        }
    }
}
