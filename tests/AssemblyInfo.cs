using Xunit;

// The GUI tests create Windows Forms under one X display, and the service tests start processes on
// shared loopback ports: run the test classes one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
