// The first-commit files name the framework's types with scrambled or missing usings (a third of the Panel and Pool
// callers import no Basic namespace at all); these make the framework's namespaces visible to every file.
global using Basic.Views;
global using Basic.Managers;
global using Basic.Managers.Helper;
global using AD.Utils;
