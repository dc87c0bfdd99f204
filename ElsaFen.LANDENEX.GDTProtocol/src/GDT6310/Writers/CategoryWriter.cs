/*
 * Writes the free-form categories of a 6310 file as name and content line pairs. Codes are
 * assigned by position among the categories that have a non-empty name. The first name gets 6330
 * and its content gets the next code. Categories with a null or empty name are skipped and use up
 * no codes.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers
{
    public class CategoryWriter : ICategoryWriter
    {
        /// <summary>
        /// The limit counts every category passed in, including those later skipped for an empty
        /// name.
        /// </summary>
        private const int MaxCategories = 68;

        private readonly IContentWriter _contentWriter;
        private readonly IValidatorService _validatorService;

        public CategoryWriter(IContentWriter contentWriter, IValidatorService validatorService)
        {
            _contentWriter = contentWriter;
            _validatorService = validatorService;
        }

        public void Write(StringBuilder builder, IEnumerable<Category> categories, bool shouldValidateField)
        {
            if (categories.Count() > MaxCategories)
                throw new System.InvalidOperationException("The maximum length is 68 for the category");

            var nonEmptyCategories = categories.Where(category => !string.IsNullOrEmpty(category.Name));
            var currentCode = 6330;

            foreach (var category in nonEmptyCategories)
            {
                if (shouldValidateField)
                    ValidateFieldLength(category, currentCode);

                // Content is required for every named category, whether or not length checks are
                // enabled.
                _validatorService.ValidateRequired(category.Content, currentCode + 1, nameof(category.Content));

                _contentWriter.WriteContent(builder, currentCode, category.Name);
                _contentWriter.WriteContent(builder, currentCode + 1, category.Content);

                // Advance by two per written category: the first uses 6330 and 6331, the second
                // 6332 and 6333, and a 68th would use 6464 and 6465.
                currentCode += 2;
            }
        }

        private void ValidateFieldLength(Category category, int currentCode)
        {
            _validatorService.ValidateLength(category.Name, currentCode, nameof(category.Name), 60);
            _validatorService.ValidateLength(category.Content, currentCode + 1, nameof(category.Content), 60);
        }
    }
}
