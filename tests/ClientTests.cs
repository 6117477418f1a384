/*
 * Tests that run the Silverlight App end to end through System.Windows.Program.Main, with standard
 * input, output and error swapped for strings. Start feeds the input text, restores the console
 * afterwards and cuts the printed output into screens, each an array of lines, which the tests
 * search for combo, row and page lines. Every test shares the Service fixture through the
 * "Service" collection, so all of them see the same seeded data and running host.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using SilverlightApplication1;
using Xunit;

namespace Tests
{
    // The real App started by the plug-in stand-in, its screens read from what it prints.
    [Collection("Service")]
    public class ClientTests
    {
        /// <summary>
        /// The shared fixture, injected by xUnit; its Site is the base for every page URI built
        /// here.
        /// </summary>
        private readonly Service service;

        public ClientTests(Service service)
        {
            this.service = service;
        }

        [Fact]
        public void Starting_lists_the_company_names_and_no_orders_before_a_selection()
        {
            // With empty input only the first screen matters; the combo line must list the seeded
            // names joined by " | ", here "combo: Alfreds Futterkiste | Bon app'".
            string[][] screens = Start(new Uri(this.service.Site, "Default.aspx"), "");
            Assert.IsType<MainPage>(Application.Current.RootVisual);
            Assert.Contains("combo: " + string.Join(" | ", Service.CompanyNames), screens[0]);
            Assert.Contains("grid: (no rows)", screens[0]);
        }

        [Fact]
        public void Selecting_a_customer_shows_just_its_orders()
        {
            // screens[1] is the screen printed after "BONAP" is read; the seed gives BONAP only
            // order 13, so exactly one row is expected.
            string[] rows = Rows(Start(new Uri(this.service.Site, "Default.aspx"), "BONAP")[1]);
            Assert.StartsWith("row: BONAP |", Assert.Single(rows));
        }

        [Fact]
        public void Twelve_orders_show_as_ten_then_two()
        {
            // ALFKI has twelve orders, so the screen after the selection must hold ten rows and
            // "page 1 of 2", and the screen after "page 2" must hold the other two.
            string[][] screens = Start(new Uri(this.service.Site, "Default.aspx"), "ALFKI\npage 2");
            Assert.Equal(10, Rows(screens[1]).Length);
            Assert.Contains("page 1 of 2", screens[1]);
            Assert.Equal(2, Rows(screens[2]).Length);
            Assert.Contains("page 2 of 2", screens[2]);
        }

        [Fact]
        public void A_load_that_fails_is_reported_to_the_page()
        {
            StringWriter error = new StringWriter();
            // Nothing listens at FreeAddress, so the first load fails and its report goes to the
            // captured error writer.
            Start(new Uri(Service.FreeAddress(), "Default.aspx"), "", error);
            string report = error.ToString();
            const string Prefix = "throw new Error(\"Unhandled Error in Silverlight Application ";
            Assert.StartsWith(Prefix, report);
            // Takes the text between the prefix and the first closing quote-paren-semicolon, and
            // requires it to hold no double quote, so the message stays inside the script's string
            // literal.
            Assert.DoesNotContain("\"", report.Substring(Prefix.Length, report.IndexOf("\");", StringComparison.Ordinal) - Prefix.Length));
        }

        [Fact]
        public void WebContext_Current_is_the_registered_context_or_null()
        {
            WebContext context = new WebContext();
            Assert.Null(CurrentAtStartup(new App(), null));
            Assert.Same(context, CurrentAtStartup(new App(), context));
        }

        /// <summary>
        /// seen starts as a fresh WebContext rather than null, so if Startup never fired, the Null
        /// assertion fails, and so does the Same one, because that instance is neither null nor the
        /// registered context.
        /// </summary>
        private WebContext CurrentAtStartup(App app, WebContext registered)
        {
            WebContext seen = new WebContext();
            if (registered != null)
            {
                app.ApplicationLifetimeObjects.Add(registered);
            }
            app.Startup += (sender, e) => seen = WebContext.Current;
            // Empty input and a discarded writer: only the Startup handler's capture matters.
            System.Windows.Program.Run(app, new Uri(this.service.Site, "Default.aspx"), new StringReader(""), new StringWriter());
            return seen;
        }

        private static string[][] Start(Uri page, string input, StringWriter error = null)
        {
            StringWriter output = new StringWriter();
            TextReader stdin = Console.In;
            // The console streams are saved so that the finally block can put them back even when
            // Main throws or an assertion fails.
            TextWriter stdout = Console.Out, stderr = Console.Error;
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            // When no error writer is passed, error text goes to a throwaway writer.
            Console.SetError(error ?? new StringWriter());
            try
            {
                // Main takes the App assembly path and the page URL, and must return 0 even in the
                // failing-load test.
                Assert.Equal(0, System.Windows.Program.Main(new[] { typeof(App).Assembly.Location, page.ToString() }));
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                Console.SetError(stderr);
            }
            // Output "A⏎--⏎B⏎" splits into the screens "A⏎" and "B⏎", and each of these into the
            // lines ["A", ""] and ["B", ""]; empty screens are dropped, but empty lines are kept.
            return output.ToString().Split(new[] { "--" + Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Select(screen => screen.Split(new[] { Environment.NewLine }, StringSplitOptions.None)).ToArray();
        }

        private static string[] Rows(string[] screen)
        {
            return screen.Where(line => line.StartsWith("row: ")).ToArray();
        }
    }
}
