/*
 * Manages the profiles of a card that holds several of them. Each profile is a folder under the
 * base card path with an RCD subfolder, and selecting a profile points the shared model creator at
 * that subfolder, so every model and stream then works on it. The constructor selects the first
 * profile by name if one exists; otherwise nothing is selected. Create, rename and delete work on
 * the folders directly, and they keep the selection and the creator's path in step when the
 * selected profile is renamed or deleted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter;
using RallaRia.EIC.ModelsImpl.ModelCreators;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Base of the factories of displays that keep several profiles on one card: each profile is a
    /// folder of the card (<see cref="BaseCardPath"/>) holding its RCD data in
    /// <see cref="StandardProfileSubdirectory"/>. The models work on the selected profile.
    /// </summary>
    public abstract class RcdProfileModelFactory : RcdModelFactory, IRcdProfileModelFactory
    {
        private readonly string _baseCardPath;
        private string _selectedProfile;

        protected RcdProfileModelFactory(string baseCardPath, IRcdModelCreator rcdModelCreator)
            : base(rcdModelCreator)
        {
            _baseCardPath = baseCardPath;
            // _baseCardPath must be set before this read. For example, with folders beta, Alpha
            // and x where only the first two hold RCD, the list is Alpha, beta, and Alpha is
            // selected.
            IList<string> profiles = AvailableProfiles;
            if (profiles.Count > 0)
            {
                SelectProfile(profiles[0]);
            }
        }

        public string BaseCardPath { get { return _baseCardPath; } }

        public string StandardProfileSubdirectory { get { return "RCD"; } }

        public int MaxProfileNameLength { get { return 32; } }

        /// <summary>
        /// The folders of the card that hold an RCD folder, sorted by name.
        /// </summary>
        public IList<string> AvailableProfiles
        {
            get
            {
                List<string> profiles = new List<string>();
                // A missing base folder gives an empty list rather than an exception. Folders
                // without an RCD subfolder are not listed, and only the folder name is returned,
                // not the full path.
                if (Directory.Exists(_baseCardPath))
                {
                    foreach (string dir in Directory.GetDirectories(_baseCardPath))
                    {
                        if (Directory.Exists(Path.Combine(dir, StandardProfileSubdirectory)))
                        {
                            profiles.Add(Path.GetFileName(dir));
                        }
                    }
                }
                // The sort is ordinal and ignores case, so alpha comes before Beta.
                profiles.Sort(StringComparer.OrdinalIgnoreCase);
                return profiles;
            }
        }

        public string SelectedProfile { get { return _selectedProfile; } }

        public void SelectProfile(string profile)
        {
            SelectProfile(profile, false);
        }

        public void SelectProfile(string profile, bool createIfNeeded)
        {
            string path = GetProfilePath(profile);
            // Without createIfNeeded, a profile whose RCD folder is missing is refused.
            // _selectedProfile changes only after the creator has taken the new path, so a failure
            // keeps the previous selection.
            if (!createIfNeeded && !Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.ProfileDoesNotExistErrorFmt, profile));
            }
            RcdModelCreator.SetCardPath(path, createIfNeeded);
            _selectedProfile = profile;
        }

        public IRxConverter CreateRxConverter()
        {
            // Uses the base CardPath; the override below ignores its argument and builds the
            // converter over this factory.
            return CreateRxConverter(CardPath);
        }

        /// <summary>
        /// Creates the folders of a new profile and returns its name.
        /// </summary>
        public string CreateProfile(string profileName)
        {
            CheckProfileName(profileName);
            // CreateDirectory makes both the profile folder and its RCD subfolder, so the new
            // profile appears in AvailableProfiles at once. It is not selected.
            Directory.CreateDirectory(GetProfilePath(profileName));
            return profileName;
        }

        public void RenameProfile(string newProfileName)
        {
            RenameProfile(_selectedProfile, newProfileName);
        }

        public void RenameProfile(string existingProfileName, string newProfileName)
        {
            // Only the new name is checked. The old name must exist as a folder under the base
            // path, whether or not it holds RCD, and the whole profile folder is moved.
            CheckProfileName(newProfileName);
            string from = Path.Combine(_baseCardPath, existingProfileName ?? string.Empty);
            if (existingProfileName == null || !Directory.Exists(from))
            {
                throw new DirectoryNotFoundException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.ProfileDoesNotExistErrorFmt, existingProfileName));
            }
            Directory.Move(from, Path.Combine(_baseCardPath, newProfileName));
            // The comparison is ordinal and case-sensitive. Selecting again points the creator at
            // the moved RCD folder.
            if (existingProfileName == _selectedProfile)
            {
                SelectProfile(newProfileName);
            }
        }

        public void DeleteProfile(string profileName)
        {
            string dir = Path.Combine(_baseCardPath, profileName ?? string.Empty);
            if (profileName == null || !Directory.Exists(dir))
            {
                throw new DirectoryNotFoundException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.ProfileDoesNotExistErrorFmt, profileName));
            }
            // The delete is recursive, so the profile folder and everything in it are removed. If
            // it was the selected profile, nothing is selected afterwards and the creator is
            // pointed at the base folder itself.
            Directory.Delete(dir, true);
            if (profileName == _selectedProfile)
            {
                _selectedProfile = null;
                RcdModelCreator.SetCardPath(_baseCardPath, false);
            }
        }

        protected override IRxConverter CreateRxConverter(string cardPath)
        {
            return new RxConverter(this);
        }

        private string GetProfilePath(string profile)
        {
            // An empty name is also refused with ArgumentNullException.
            if (string.IsNullOrEmpty(profile))
            {
                throw new ArgumentNullException("profile");
            }
            return Path.Combine(Path.Combine(_baseCardPath, profile), StandardProfileSubdirectory);
        }

        private void CheckProfileName(string profileName)
        {
            if (string.IsNullOrEmpty(profileName))
            {
                throw new ArgumentNullException("profileName");
            }
            // At most 32 characters, so a 33-character name throws ArgumentOutOfRangeException. A
            // name with a character not allowed in file names, such as a path separator, throws
            // ArgumentException.
            if (profileName.Length > MaxProfileNameLength)
            {
                throw new ArgumentOutOfRangeException("profileName", string.Format(CultureInfo.CurrentCulture, ModelsImpl.StringTooBigErrorFmt, "profileName", MaxProfileNameLength));
            }
            if (profileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.IllegalCharErrorFmt, profileName), "profileName");
            }
        }
    }
}
