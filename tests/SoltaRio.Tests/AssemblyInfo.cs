using Xunit;

// Mono's WinForms and the one local IMAP account are shared: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
