using Xunit;

// Формы WinForms под Mono и общие псевдотерминалы: тесты идут по одному.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
