/*
 * Keeps one Google Play BillingClient connection open and hands out its adapter once setup
 * succeeds. The constructor wires up the purchase and state listeners and starts connecting. Each
 * connection attempt creates a fresh TaskCompletionSource, which OnBillingSetupFinished either
 * completes with the adapter or faults. A disconnect or a failed setup sets the state back to
 * Disconnected, so the next GetClient call starts a new attempt and returns the new task. Dispose
 * moves to a final state: after it, GetClient throws and late callbacks are ignored.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Runtime;
using Android.Widget;
using InAppPurchases.GooglePlay.Adapters;
using XLog;

namespace InAppPurchases.GooglePlay
{
    internal class BillingClientConnection : IDisposable
    {
        private readonly BillingClientStateListener _billingClientStateListener;
        private readonly PurchaseUpdatedListener _purchaseListener;

        /// <summary>
        /// Handed to callers through the connection task and cleared on Dispose.
        /// </summary>
        private BillingClientAdapter _adapter;
        private BillingClient _client;
        /// <summary>
        /// Replaced on every connection attempt, so callers that awaited an earlier faulted task
        /// must call GetClient again to get the new one.
        /// </summary>
        private TaskCompletionSource<BillingClientAdapter> _connectionTcs;
        /// <summary>
        /// Starts as Disconnected, the enum's default value, which lets the constructor's
        /// StartConnection call go ahead.
        /// </summary>
        private ConnectionState _state;
        private static readonly Logger Log = LogManager.Default.GetLogger("BillingClientConnection");
        private readonly object _syncStart = new object();

        public BillingClientConnection(Activity activity)
        {
            _purchaseListener = new PurchaseUpdatedListener();
            _purchaseListener.PurchaseUpdated += OnPurchaseUpdated;
            _client = BillingClient
                .NewBuilder(activity)
                .SetListener(_purchaseListener)
                .EnablePendingPurchases()
                .Build();
            _adapter = new BillingClientAdapter(activity, _client, _purchaseListener);
            _billingClientStateListener = new BillingClientStateListener();
            _billingClientStateListener.BillingServiceDisconnected += OnBillingServiceDisconnected;
            _billingClientStateListener.BillingSetupFinished += OnBillingSetupFinished;
            // Must run after the state listener is created and subscribed, because StartConnection
            // passes that listener to the client and its callbacks drive the state.
            StartConnection();
        }

        public enum ConnectionState
        {
            Disconnected,
            Connecting,
            Connected,
            Disposed,
        }

        public Task<BillingClientAdapter> GetClient()
        {
            if (_state == ConnectionState.Disposed)
            {
                throw new ObjectDisposedException("BillingClientConnection is disposed.");
            }

            // Only Disconnected triggers a restart. In Connecting the pending task is returned,
            // and in Connected the one already completed.
            if (_state == ConnectionState.Disconnected)
            {
                Log.Info("Restarting connection to billing service");
                StartConnection();
            }

            // After a disconnect that followed a successful setup, this returns the new, still
            // pending task rather than the old completed one.
            return _connectionTcs.Task;
        }

        public void Dispose()
        {
            Log.Info("Dispose");

            if (_state == ConnectionState.Disposed)
            {
                Log.Warn("Dispose called after disposed.");
                return;
            }

            // Set first, so callbacks that arrive during or after EndConnection see Disposed and
            // return early.
            _state = ConnectionState.Disposed;
            _client.EndConnection();
            _purchaseListener.PurchaseUpdated -= OnPurchaseUpdated;

            _client = null;
            _adapter = null;
            _billingClientStateListener.BillingServiceDisconnected -= OnBillingServiceDisconnected;
            _billingClientStateListener.BillingSetupFinished -= OnBillingSetupFinished;
        }

        private void OnBillingServiceDisconnected()
        {
            if (_state != ConnectionState.Disposed)
            {
                Log.Info("Billing service disconnected");
                // The already completed task is left as it is; this state change alone makes the
                // next GetClient reconnect.
                _state = ConnectionState.Disconnected;
            }
            else
            {
                Log.Warn("OnBillingServiceDisconnected called after dispose.");
            }
        }

        private void OnBillingSetupFinished(BillingResult billingResult)
        {
            Log.Info($"OnBillingSetupFinished BillingResult = {billingResult}");
            if (_state == ConnectionState.Disposed)
            {
                Log.Error("OnBillingSetupFinished called after dispose.");
                return;
            }

            if (billingResult.ResponseCode == BillingResponseCode.Ok)
            {
                Log.Info("Billing client connected");
                _state = ConnectionState.Connected;
                // Awaiters resume on the thread pool rather than inside this billing callback,
                // because the source was created with RunContinuationsAsynchronously.
                _connectionTcs.TrySetResult(_adapter);
            }
            else
            {
                Log.Warn("Failed connect to billing service");
                // Resetting to Disconnected lets the next GetClient call retry with a new task,
                // while the current awaiters receive the exception.
                _state = ConnectionState.Disconnected;
                _connectionTcs.TrySetException(new BillingClientException("Could not start billing service connection"));
            }
        }

        private void StartConnection()
        {
            if (_state == ConnectionState.Disconnected)
            {
                lock (_syncStart)
                {
                    // Checked again inside the lock, so two concurrent callers that both saw
                    // Disconnected start only one connection and one task.
                    if (_state == ConnectionState.Disconnected)
                    {
                        Log.Info("Start connection to billing service");
                        _state = ConnectionState.Connecting;
                        _connectionTcs = new TaskCompletionSource<BillingClientAdapter>(TaskCreationOptions.RunContinuationsAsynchronously);
                        _client.StartConnection(_billingClientStateListener);
                    }
                }
            }
            else
            {
                Log.Warn($"Trying to start connection in state {_state}");
            }
        }

        private void OnPurchaseUpdated(BillingClientResult billingClientResult)
        {
            // The same listener is also passed to BillingClientAdapter; this handler only logs.
            Log.Info($"Purchases updated in state = {_state}, billingClientResult = {billingClientResult}");
        }
    }
}
