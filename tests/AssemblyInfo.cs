using Xunit;

// Xamarin.Forms and the app keep static state (Application.Current, DependencyService, the data singletons),
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
