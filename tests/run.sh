#!/bin/bash
# Builds, lays out report files, starts the site and checks each job of viewBrowseReport.
cd "$(dirname "$0")/.." || exit 1
dotnet build -v q -nologo || exit 1
R=src/102/Reports
rm -rf $R src/Log.txt && mkdir -p $R/7
printf '\xD0\xCF\x11\xE0\xA1\xB1\x1A\xE1' > $R/7/Sales.rpt
cp $R/7/Sales.rpt $R/Sales.rpt
echo text > $R/Text.rpt
setsid ./start.sh > /tmp/viewBrowseReport.log 2>&1 &
trap "kill -- -$!" EXIT
U="http://127.0.0.1:8080/viewBrowseReport.aspx?ReportName"
for i in $(seq 60); do curl -sf -o /dev/null "$U=Sales.rpt" && break; sleep 2; done
passed=0 failed=0
check() # name, expected text, page
{
    if grep -qF "$2" <<< "$3"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi
}
page=$(curl -s -c /tmp/viewBrowseReport.cookie "$U=Sales.rpt&GUID=7")
check "client's own layout" "Reports/7/Sales.rpt" "$page"
check "shared layout" "Reports/Sales.rpt" "$(curl -s "$U=Sales.rpt&GUID=8")"
rm $R/7/Sales.rpt
state=$(sed -n 's/.*id="__VIEWSTATE" value="\([^"]*\)".*/\1/p' <<< "$page")
check "postback shows the session's report" "Reports/7/Sales.rpt" "$(curl -s -b /tmp/viewBrowseReport.cookie --data-urlencode "__VIEWSTATE=$state" "$U=Sales.rpt&GUID=7")"
check "missing layout" "Please wait..." "$(curl -s "$U=Missing.rpt&GUID=7")"
check "missing layout logged" "Load report failed." "$(cat src/Log.txt)"
check "missing layout recycles the pool" "Recycled application pool Reports" "$(cat /tmp/viewBrowseReport.log)"
check "not a report" "Incorrect/Unsupported Report Format Found." "$(curl -s "$U=Text.rpt&GUID=7")"
check "raw message" "Input string was not in a correct format." "$(curl -s "$U=Sales.rpt&GUID=x")"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
